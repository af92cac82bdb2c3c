using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyProduct("QuasaTo Digital Signature Client")]
[assembly: InternalsVisibleTo("NORMETOR.Tests")]
