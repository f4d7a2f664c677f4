using System.Reflection;

[assembly: AssemblyVersion("1.0.2999.32294")]
