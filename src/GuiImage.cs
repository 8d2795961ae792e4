/// <summary>
/// Textured element with no behaviour beyond GuiElementBase.
/// </summary>
public class GuiImage : GuiElementBase
{
}
