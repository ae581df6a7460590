// Stand-in for the few Silverlight for Windows Phone UI types that Data/Utils.cs names (the wind
// sock animation and the back navigation). There is no renderer or page frame here: an animation
// only records its settings, and navigation only records where it went.
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace System.Windows
{
    public struct Duration
    {
        public Duration(TimeSpan timeSpan) : this()
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; private set; }
    }

    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace System.Windows.Media
{
    public abstract class Transform
    {
    }

    public class RotateTransform : Transform
    {
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Timeline
    {
        public Duration Duration { get; set; }
        internal object Target { get; set; }
        internal PropertyPath TargetProperty { get; set; }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    public class Storyboard : Timeline
    {
        private readonly List<Timeline> _children = new List<Timeline>();

        public List<Timeline> Children
        {
            get { return _children; }
        }

        public static void SetTarget(Timeline timeline, object target)
        {
            timeline.Target = target;
        }

        public static void SetTargetProperty(Timeline timeline, PropertyPath path)
        {
            timeline.TargetProperty = path;
        }

        /// <summary>
        /// Begin does nothing in this stub, while Silverlight's Storyboard.Begin starts its child
        /// animations on their targets; here nothing runs and no target value changes.
        /// </summary>
        public void Begin()
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class Image
    {
        public Transform RenderTransform { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle
    {
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Stack<Uri> _backStack = new Stack<Uri>();

        public Uri Source { get; private set; }

        public bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        public void GoBack()
        {
            Source = _backStack.Pop();
        }

        public bool Navigate(Uri source)
        {
            if (Source != null)
                _backStack.Push(Source);
            Source = source;
            return true;
        }
    }
}
