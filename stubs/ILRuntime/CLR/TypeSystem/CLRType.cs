// Stand-in for ILRuntime.CLR.TypeSystem.CLRType: a type of the host program.
using System.Linq;
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public class CLRType : IType
    {
        public CLRType(System.Type type) { TypeForCLR = type; }

        public System.Type TypeForCLR { get; }
        public string FullName => TypeForCLR.FullName;

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            var m = TypeForCLR.GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new CLRMethod(m);
        }

        public IMethod GetVirtualMethod(IMethod method) => method;

        System.Reflection.FieldInfo[] Fields => TypeForCLR.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);

        /// <summary>Sets field number index (in declaration order) of the target; a boxed struct target is updated in place.</summary>
        public void SetFieldValue(int index, ref object target, object value, bool skipWriteBack = false) => Fields[index].SetValue(target, value);

        public void SetStaticFieldValue(int index, object value) => Fields[index].SetValue(null, value);
    }
}
