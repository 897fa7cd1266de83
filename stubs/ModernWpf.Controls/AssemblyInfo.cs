// Stand-in for ModernWpf.Controls (ModernWpfUI): XAML namespace mapping and theme-style lookup of this assembly.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://schemas.modernwpf.com/2019", "ModernWpf.Controls")]
[assembly: XmlnsPrefix("http://schemas.modernwpf.com/2019", "ui")]
