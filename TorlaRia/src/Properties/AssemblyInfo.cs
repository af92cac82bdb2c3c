using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NORMETOR.Tests")]
