/*
 * Contract for a control that reports whether it needs setup, runs that setup, and signals
 * completion through an event.
 */
using System;
using System.Windows.Controls;

namespace PriroRel.Components
{
    #region interface

    public interface IPivotInitializable
    {
        bool NeedsInitialization { get; }
        void Initialize();
        event EventHandler<EventArgs> ControlInitializeCompleted;
    }

    #endregion
}
