/*
 * A start-screen choice: a display title plus a list index that is mapped onto a Screens value.
 */
namespace PriroRel.Data
{
    public class StartScreenSetting
    {
        public string Title { get; set; }

        public int Index { get; set; }

        public Screens Screen
        {
            get
            {
                // The index is read as a list position. For example, 2 gives Favorite, and any
                // other value such as -1 or 7 falls back to Automatic.
                switch (Index)
                {
                    case 0: return Screens.Automatic;
                    case 1: return Screens.New;
                    case 2: return Screens.Favorite;
                    case 3: return Screens.Recent;

                    default:
                        return Screens.Automatic;
                }
            }
        }

        public override string ToString()
        {
            // Without a title, the text falls back to object's default, which is the type name.
            if (Title != null)
            {
                return Title;
            }

            return base.ToString();
        }
    }
}
