// Framework type (missing from the given parts): a reflection binder for invoking methods found
// by name - it takes the method whose parameters accept the given arguments and converts
// arguments of other simple types (numbers, text) to the parameter types.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Infra.Reflection
{
    /// <summary>
    /// Prosty binder: wybiera metodę o tej liczbie parametrów, do których da się przekazać
    /// argumenty (bezpośrednio albo po konwersji Convert.ChangeType).
    /// </summary>
    public class SimpleBinder : Binder
    {
        /// <summary>
        /// Makes two passes over match. The first takes the first method whose parameters accept
        /// the arguments as they are. The second allows IConvertible conversion. The chosen
        /// method's arguments are then converted in place and written back to args.
        /// </summary>
        public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args,
            ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
        {
            state = null;
            // A null args array is treated as a call with no arguments.
            object[] argumenty = args ?? new object[0];
            MethodBase wynik = match.FirstOrDefault(m => Pasuje(m.GetParameters(), argumenty, false))
                ?? match.FirstOrDefault(m => Pasuje(m.GetParameters(), argumenty, true));
            if (wynik == null)
                throw new MissingMethodException("Brak metody pasującej do argumentów.");
            ParameterInfo[] p = wynik.GetParameters();
            // ChangeType returns values already of the parameter type unchanged, so only the
            // mismatched arguments are converted.
            for (int i = 0; i < argumenty.Length; i++)
                argumenty[i] = ChangeType(argumenty[i], p[i].ParameterType, culture);
            args = argumenty;
            return wynik;
        }

        private static bool Pasuje(ParameterInfo[] parametry, object[] argumenty, bool zKonwersja)
        {
            // The counts must be equal, so optional parameters and params arrays are never filled
            // in.
            if (parametry.Length != argumenty.Length)
                return false;
            for (int i = 0; i < parametry.Length; i++)
            {
                Type t = parametry[i].ParameterType;
                object a = argumenty[i];
                // A null argument fits only a reference type or a Nullable<T> parameter.
                if (a == null)
                {
                    if (t.IsValueType && Nullable.GetUnderlyingType(t) == null)
                        return false;
                    continue;
                }
                if (t.IsInstanceOfType(a))
                    continue;
                // Only the types are checked here. A value such as "abc" for an int parameter
                // passes this check, then throws FormatException in ChangeType.
                if (!zKonwersja || !(a is IConvertible) || !typeof(IConvertible).IsAssignableFrom(Nullable.GetUnderlyingType(t) ?? t))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; first. Enums accept a name string or a number. Everything else
        /// goes through Convert.ChangeType, using the current culture when none is given.
        /// </summary>
        public override object ChangeType(object value, Type type, CultureInfo culture)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            Type cel = Nullable.GetUnderlyingType(type) ?? type;
            if (cel.IsEnum)
                return value is string ? Enum.Parse(cel, (string)value) : Enum.ToObject(cel, value);
            return Convert.ChangeType(value, cel, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns the first field whose type accepts the value, or else the first field at all.
        /// </summary>
        public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
        {
            return match.FirstOrDefault(f => value == null || f.FieldType.IsInstanceOfType(value)) ?? match.FirstOrDefault();
        }

        /// <summary>
        /// Prefers exact parameter types; if none match exactly, takes the first method whose
        /// parameters are assignable from types.
        /// </summary>
        public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
        {
            return match.FirstOrDefault(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(types))
                ?? match.FirstOrDefault(m => m.GetParameters().Length == types.Length
                    && m.GetParameters().Select(p => p.ParameterType).Zip(types, (p, t) => p.IsAssignableFrom(t)).All(x => x));
        }

        /// <summary>
        /// A null returnType or a null indexes array means any type or any index list is accepted.
        /// </summary>
        public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
        {
            return match.FirstOrDefault(p => (returnType == null || p.PropertyType == returnType)
                && (indexes == null || p.GetIndexParameters().Select(i => i.ParameterType).SequenceEqual(indexes)));
        }

        /// <summary>
        /// Left empty because BindToMethod never reorders arguments and returns a null state.
        /// </summary>
        public override void ReorderArgumentArray(ref object[] args, object state)
        {
        }
    }
}
