/*
 * Base for the user-data field groups: it holds a group's title, visibility and expansion state,
 * and works on the subclass's GenericField properties by reflection, so each subclass only
 * declares fields. LoadConfig merges a loaded group into this one field by field through InitField
 * and InitFieldProps. UpdateLanguage, RefreshValues, IsValid, ApplyCondition and the validation
 * switches call the matching member on each field's closed GenericField<T> type. Every loop skips
 * Title, IsVisible and IsExpanded by name and reads the type argument of each remaining property,
 * so the rest are expected to be generic field types. Loops other than LoadConfig only touch
 * fields that are not null.
 */
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Language;
using Newtonsoft.Json;
using System.Reflection;

namespace QuariZo.Shared.Models.UserData;

public class FieldGroupBaseModel : ObservableObject
{
    /// <summary>
    /// Both flags start as null, so LoadConfig can tell a value given by the loaded config from one
    /// never set.
    /// </summary>
    public FieldGroupBaseModel()
    {
        IsVisible = null;
        IsExpanded = null;
    }

    [JsonProperty]
    public bool? IsVisible { get; set; }
    [JsonProperty]
    public XmlLocalizedString? Title { get; set; }
    [JsonProperty]
    public bool? IsExpanded { get; set; }

    /// <summary>
    /// Picks the field to keep when merging. If both are null it returns a new empty field, and if
    /// one is null it returns the other. If both are present, the new field's non-null properties
    /// are merged into the old instance, which is returned. LoadConfig finds this method by name
    /// through reflection, so renaming it breaks the merge.
    /// </summary>
    public GenericField<T> InitField<T>(GenericField<T>? oldValue, GenericField<T>? newValue)
    {
        if (newValue == null && oldValue == null)
        {
            return new();
        }
        if (newValue == null && oldValue != null)
        {
            return oldValue;
        }
        if (newValue != null && oldValue == null)
        {
            return newValue;
        }

        return InitFieldProps(oldValue!, newValue!);
    }

    /// <summary>
    /// Only a non-null title and non-null flags from loadedConfig overwrite the current ones, so a
    /// config that omits them keeps what this group already had.
    /// </summary>
    public void LoadConfig(FieldGroupBaseModel loadedConfig)
    {
        if (loadedConfig == null)
        {
            return;
        }

        if (loadedConfig.Title != null)
        {
            Title = loadedConfig.Title;
        }

        if (loadedConfig.IsVisible != null)
        {
            IsVisible = loadedConfig?.IsVisible == null ? false : loadedConfig.IsVisible;
        }
        if (loadedConfig.IsExpanded != null)
        {
            IsExpanded = loadedConfig?.IsExpanded;
        }

        // Each value is read from loadedConfig through this object's type, so loadedConfig is
        // expected to be of this group's type.
        foreach (var prop in GetType().GetProperties())
        {
            if (prop.Name.AsSpan().SequenceEqual("Title"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsVisible"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsExpanded"))
            {
                continue;
            }
            var newValue = GetType()?.GetProperty(prop.Name)?.GetValue(loadedConfig);
            var oldValue = GetType()?.GetProperty(prop.Name)?.GetValue(this);

            // The field's T closes InitField<T>; for a GenericField<string?> property it is
            // string, and the merged result is written back over the property.
            var type1 = prop.PropertyType.GenericTypeArguments.First();

            var mtd = GetType()?.GetMethod(nameof(InitField))?.MakeGenericMethod(type1);
            var newVal = mtd?.Invoke(this, new object?[] { oldValue, newValue });
            GetType()?.GetProperty(prop.Name)?.SetValue(this, newVal);
        }
    }

    public void UpdateLanguage(AppLanguage lang)
    {
        Title?.UpdateValue(lang);

        // The Where filter skips unset fields. UpdateLanguage(AppLanguage) is then looked up on
        // the closed GenericField<T> and invoked on each field with the same language.
        var props = GetType().GetProperties().Where(x => x.GetValue(this) != null);
        foreach (var prop in props)
        {
            if (prop.Name.AsSpan().SequenceEqual("Title"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsVisible"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsExpanded"))
            {
                continue;
            }
            var type1 = prop.PropertyType.GenericTypeArguments.First();

            var mtd = typeof(GenericField<>).MakeGenericType(type1).GetMethod("UpdateLanguage", new Type[] { typeof(AppLanguage) });
            var val = prop.GetValue(this);
            mtd?.Invoke(val, new object[] { lang });
        }
    }

    /// <summary>
    /// Calls the parameterless RefreshValue on each set field, skipping the title and the two
    /// flags.
    /// </summary>
    public void RefreshValues()
    {
        var props = GetType().GetProperties().Where(x => x.GetValue(this) != null);
        foreach (var prop in props)
        {
            if (prop.Name.AsSpan().SequenceEqual("Title"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsVisible"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsExpanded"))
            {
                continue;
            }
            var type1 = prop.PropertyType.GenericTypeArguments.First();

            var mtd = typeof(GenericField<>).MakeGenericType(type1).GetMethod("RefreshValue");
            var val = prop.GetValue(this);
            mtd?.Invoke(val, new object[] { });
        }
    }

    /// <summary>
    /// Returns true only if every set field that reports a bool IsValid reports true. Fields with
    /// no such value are ignored, and a group with no set fields is valid because All over an empty
    /// list is true.
    /// </summary>
    public bool IsValid()
    {
        var props = GetType().GetProperties().Where(x => x.GetValue(this) != null);
        var results = new List<bool>();
        foreach (var prop in props)
        {
            if (prop.Name.AsSpan().SequenceEqual("Title"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsVisible"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsExpanded"))
            {
                continue;
            }

            var val = prop.GetValue(this);

            var type1 = prop.PropertyType.GenericTypeArguments.First();

            var genericField = typeof(GenericField<>).MakeGenericType(type1);
            var valProp = genericField.GetProperty("Value");
            // Writing Value back to itself sends it through the field's setter again before
            // IsValid is read.
            valProp?.SetValue(val, valProp?.GetValue(val));
            var isReq = genericField.GetProperty("IsRequired")?.GetValue(val);

            var isValid = genericField.GetProperty("IsValid")?.GetValue(val) as bool?;
            if (isValid != null)
            {
                results.Add((bool)isValid);
            }
        }

        return results.All(x => x == true);
    }

    /// <summary>
    /// Finds the first set field whose property name equals condition.FieldName and calls its
    /// TrySetVal(PropertyName, Value). A null condition, an unknown name or an unset field leaves
    /// the group unchanged; for example, FieldName "Email" on a PersonInfoModel reaches its Email
    /// field.
    /// </summary>
    public void ApplyCondition(Condition? condition)
    {
        if (condition == null)
        {
            return;
        }

        var prop = GetType().GetProperties().Where(x => x.GetValue(this) != null && x.Name.AsSpan().SequenceEqual(condition.FieldName)).FirstOrDefault();

        if (prop == null)
        {
            return;
        }

        var genericField = prop.GetValue(this);

        var type1 = prop.PropertyType.GenericTypeArguments.FirstOrDefault();
        var tt = typeof(GenericField<>).MakeGenericType(type1!);
        var method = tt.GetMethod("TrySetVal", new Type[] { typeof(string), typeof(string) });
        method?.Invoke(genericField, new object[] { condition.PropertyName, condition.Value });
    }

    public void DisableValidation()
    {
        SetValidation(false);
    }

    public void EnableValidation()
    {
        SetValidation(true);
    }

    /// <summary>
    /// Copies each property of newValue that is not null onto oldValue and returns oldValue, so the
    /// existing instance stays in place. Error, IsValid and the indexer Item are skipped, and
    /// non-nullable value-type properties box to non-null, so they are always copied.
    /// </summary>
    private GenericField<T> InitFieldProps<T>(GenericField<T> oldValue, GenericField<T> newValue)
    {
        foreach (var prop in oldValue!.GetType().GetProperties())
        {
            if (prop.Name == "Error" || prop.Name == "IsValid" || prop.Name == "Item")
            {
                continue;
            }
            var val = prop.GetValue(newValue);
            if (val != null)
            {
                prop.SetValue(oldValue, val);
            }
        }

        return oldValue;
    }

    /// <summary>
    /// Backs DisableValidation and EnableValidation by setting ValidationEnabled to newVal on each
    /// set field.
    /// </summary>
    private void SetValidation(bool newVal)
    {
        var props = GetType().GetProperties().Where(x => x.GetValue(this) != null);
        var results = new List<bool>();
        foreach (var prop in props)
        {
            if (prop.Name.AsSpan().SequenceEqual("Title"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsVisible"))
            {
                continue;
            }
            if (prop.Name.AsSpan().SequenceEqual("IsExpanded"))
            {
                continue;
            }

            var val = prop.GetValue(this);

            var type1 = prop.PropertyType.GenericTypeArguments.First();

            var genericField = typeof(GenericField<>).MakeGenericType(type1);
            var valProp = genericField.GetProperty("ValidationEnabled");

            valProp?.SetValue(val, newVal);
        }
    }
}
