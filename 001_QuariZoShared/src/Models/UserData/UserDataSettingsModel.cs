/*
 * Gathers the user-data field groups into one serializable settings object and routes display
 * conditions and language changes to them. Every group is created at construction, but each call
 * still guards against a null group, such as one left null by deserialization.
 * ApplySpecificCondition first tries to read the condition's field name as the name of a group and
 * set a boolean flag on that group. Otherwise it hands the condition to the first group that has a
 * property of that name. UpdateLanguage forwards the language to every group.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;
using System.Linq;
using System.Reflection;

namespace QuariZo.Shared.Models.UserData
{
    public class UserDataSettingsModel
    {
        [JsonProperty]
        public PersonInfoModel ApplicantInfo { get; set; } = new();

        [JsonProperty]
        public AddressInfoModel AddressInfo { get; set; } = new();

        [JsonProperty]
        public OrganizationInfoModel OrganizationInfo { get; set; } = new();

        [JsonProperty]
        public CertificateInfoModel CertificateInfo { get; set; } = new();

        [JsonProperty]
        public MandateInfoModel MandateInfo { get; set; } = new();

        [JsonProperty]
        public MandateSpecificationsModel MandateSpecifications { get; set; } = new();

        [JsonProperty]
        public SslDomainNamesModel SslDomainNames { get; set; } = new();

        [JsonProperty]
        public Psd2InfoModel Psd2Info { get; set; } = new();

        /// <summary>
        /// Names are matched exactly and case-sensitively. Example: FieldName "AddressInfo",
        /// PropertyName "IsVisible" and Value "false" set AddressInfo.IsVisible to false and
        /// return.
        /// </summary>
        public void ApplySpecificCondition(Condition condition)
        {
            var property = GetType().GetProperties().Any(x => x.Name == condition.FieldName);
            if (property)
            {
                if (condition.PropertyName == "IsVisible" || condition.PropertyName == "IsExpanded")
                {
                    // If bool.TryParse rejects the value, or PropertyName is anything else, the
                    // group-level branch is skipped and control falls through to the per-field
                    // search below.
                    if (bool.TryParse(condition.Value, out bool visibility))
                    {
                        object propertyField = GetType().GetProperty(condition.FieldName)?.GetValue(this);
                        if (propertyField == null) return;
                        // The flag is looked up on the group's runtime type. If it is missing, the
                        // method returns without trying the per-field search. SetValue throws if
                        // the property is not a writable bool.
                        PropertyInfo? targetProperty = propertyField.GetType()?.GetProperty(condition.PropertyName);
                        if (targetProperty == null) return;
                        targetProperty.SetValue(propertyField, visibility);
                        return;
                    }
                }
            }

            // targetProp is a nullable bool, so the pattern below holds only when the group exists
            // and has a property with that field name. Groups are tried in the order written, and
            // only the first match receives the condition.
            var targetProp = ApplicantInfo?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                ApplicantInfo?.ApplyCondition(condition);
                return;
            }
            targetProp = AddressInfo?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                AddressInfo?.ApplyCondition(condition);
                return;
            }
            targetProp = OrganizationInfo?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                OrganizationInfo?.ApplyCondition(condition);
                return;
            }
            targetProp = CertificateInfo?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                CertificateInfo?.ApplyCondition(condition);
                return;
            }
            targetProp = MandateInfo?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                MandateInfo?.ApplyCondition(condition);
                return;
            }
            targetProp = SslDomainNames?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                SslDomainNames?.ApplyCondition(condition);
                return;
            }
            targetProp = Psd2Info?.GetType()?.GetProperties()?.Any(x => condition.FieldName == x.Name);
            if (targetProp is not null and true)
            {
                Psd2Info?.ApplyCondition(condition);
                return;
            }
        }

        public void UpdateLanguage(AppLanguage lang)
        {
            // Each non-null group receives the same language. There is no early exit, so the
            // remaining groups are still updated unless a call throws.
            ApplicantInfo?.UpdateLanguage(lang);
            AddressInfo?.UpdateLanguage(lang);
            OrganizationInfo?.UpdateLanguage(lang);
            CertificateInfo?.UpdateLanguage(lang);
            MandateInfo?.UpdateLanguage(lang);
            MandateSpecifications?.UpdateLanguage(lang);
            SslDomainNames?.UpdateLanguage(lang);
            Psd2Info?.UpdateLanguage(lang);
        }
    }
}
