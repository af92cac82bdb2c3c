using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("ObtaLor")]
[assembly: AssemblyProduct("ObtaLor")]
[assembly: InternalsVisibleTo("NORMETOR.Tests")]
