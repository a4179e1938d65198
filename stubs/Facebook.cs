// Stand-in for the Facebook SDK's MiniJSON namespace, which src/NativeDialogModes/eModes.cs
// imports and never calls: the namespace alone, so that the import compiles.
namespace Facebook.MiniJSON
{
	static class Json { }
}
