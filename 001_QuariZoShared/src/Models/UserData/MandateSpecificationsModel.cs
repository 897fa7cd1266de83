/*
 * Keeps the mandate's ten optional specialization fields and reveals them one at a time, picking
 * the next hidden one by reflection over the fields' current visibility.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData
{
    public class MandateSpecificationsModel : FieldGroupBaseModel
    {
        [JsonProperty]
        public GenericField<string>? Specialization1 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization2 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization3 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization4 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization5 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization6 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization7 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization8 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization9 { get; set; }

        [JsonProperty]
        public GenericField<string>? Specialization10 { get; set; }

        /// <summary>
        /// Makes the next hidden specialization visible. Returns true if no hidden field remains after it.
        /// </summary>
        public bool MakeNextSpecializationVisible()
        {
            // Any public property whose runtime type is exactly GenericField<string> is collected,
            // so the method covers every such property the runtime type exposes, not only the ten
            // declared here.
            var properties = GetType().GetProperties().Where(x => x.PropertyType == typeof(GenericField<string>)).ToArray();

            bool areAllVisible = false;
            for (int i = 0; i < properties.Length; i++)
            {
                var p = properties[i];
                // The flag turns true only when the loop reaches the final collected property,
                // before that property is checked. With ten fields and only the tenth hidden,
                // index 9 sets it, reveals that field and returns true. If the fourth is the first
                // hidden one, the call returns false.
                if (i == properties.Length - 1)
                {
                    areAllVisible = true;
                }
                // A null field yields null here, not false, so it is skipped rather than revealed.
                if ((p.GetValue(this) as GenericField<string>)?.IsVisible is false)
                {
                    (p.GetValue(this) as GenericField<string>)!.IsVisible = true;
                    return areAllVisible;
                }
            }
            // The loop found nothing to reveal. This returns true if at least one property was
            // collected and false if none were.
            return areAllVisible;
        }
    }
}
