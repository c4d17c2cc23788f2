/*
 * Kinds of embedded editor to activate; None is the default zero value.
 */
namespace TableClasses.Items
{
    public enum ActivatedEmbeddedTypes
    {
        None,
        UserType,
        TextBox,
        ComboBox,
        DateTimePicker
    }
}
