// Stand-in for the engine's UI module (UnityEngine.UI): the components that src/ reads and sets,
// with nothing drawn. A tint set by a script prints as a line.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        Color tint;

        public Color color
        {
            get { return tint; }
            set
            {
                tint = value;
                if (!Engine.building)
                    Engine.Print(gameObject.name + " tinted " + value);
            }
        }
    }

    public class Button : Behaviour { }

    public class ScrollRect : Behaviour { }
}
