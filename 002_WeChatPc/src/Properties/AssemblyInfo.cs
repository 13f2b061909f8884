using System.Windows;

// The default styles (Themes/Generic.xaml, DazzleWindow's) are in this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
