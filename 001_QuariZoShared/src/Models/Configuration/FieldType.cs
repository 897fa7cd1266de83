/*
 * Kinds of form input field; Edit = 0 is the default value.
 */
namespace QuariZo.Shared.Models.Configuration
{
    public enum FieldType
    {
        Edit,
        Select,
        EditSelect,
        Date,
        CheckBox,
        RadioButton
    }
}
