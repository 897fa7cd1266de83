/*
 * Converts FileInfo to and from a JSON path string. Reading turns a non-blank string into a
 * FileInfo and gives null otherwise. Writing emits the full path.
 */
using Newtonsoft.Json;
using System.IO;

namespace QuariZo.Shared.Utils.JsonConverters
{
    internal class FileInfoStringConverter : JsonConverter<FileInfo>
    {
        public override FileInfo? ReadJson(JsonReader reader, Type objectType, FileInfo? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A token that is not a string, such as a number, gives null here and so reads as no
            // file.
            string? path = reader.Value as string;
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            return new FileInfo(path);
        }

        public override void WriteJson(JsonWriter writer, FileInfo? value, JsonSerializer serializer)
        {
            // FullName is absolute, so a relative path read earlier is written back resolved
            // against the current directory. A null value writes JSON null.
            writer.WriteValue(value?.FullName);
        }
    }
}
