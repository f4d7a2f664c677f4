/*
 * Wraps a type-name string and resolves it through Type.GetType each time a name is requested,
 * returning null when no string is set or the type cannot be found.
 */
using System;

namespace TeamServer.Classes.Factory
{
    public class TypeAndAssembly
    {
        private string typeAndAssembly;

        public string TypeAndAssemblyInfo
        {
            get { return typeAndAssembly; }
            set
            {
                // Null or empty input is ignored, keeping any earlier value.
                if (value != null && value.Length > 0)
                    typeAndAssembly = value;
            }
        }

        public string TypeName
        {
            get
            {
                if (typeAndAssembly == null)
                    return null;
                // Type.GetType searches unqualified names only in the calling assembly and
                // mscorlib, so the string needs the assembly name, e.g. Ns.Widget, Widgets.
                Type type = Type.GetType(typeAndAssembly);
                if (type == null)
                    return null;
                return type.FullName;
            }
        }

        public string TypeShortName
        {
            get
            {
                if (typeAndAssembly == null)
                    return null;
                Type type = Type.GetType(typeAndAssembly);
                if (type == null)
                    return null;
                return type.Name;
            }
        }

        public string AssemblyName
        {
            get
            {
                if (typeAndAssembly == null)
                    return null;
                Type type = Type.GetType(typeAndAssembly);
                if (type == null)
                    return null;
                return type.Assembly.FullName;
            }
        }

        public TypeAndAssembly()
        { }

        public TypeAndAssembly(string typeAndAssemblyInfo)
        {
            TypeAndAssemblyInfo = typeAndAssemblyInfo;
        }
    }
}
