// A plain stand-in for Unity's UnityEngine.UI: a Text only holds its string; nothing is drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}
