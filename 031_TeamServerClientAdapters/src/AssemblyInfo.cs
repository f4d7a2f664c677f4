using System;

[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]
[assembly: System.Reflection.AssemblyCompany("brariza software")]
[assembly: System.Reflection.AssemblyDescription("DorviRix ES")]
[assembly: System.CLSCompliant(true)]
