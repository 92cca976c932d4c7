/*
 * Kinds of template. Outliner is the only member and has value 0.
 */
namespace CalvaZo
{
    public enum TemplateType
    {
        Outliner,
    }
}
