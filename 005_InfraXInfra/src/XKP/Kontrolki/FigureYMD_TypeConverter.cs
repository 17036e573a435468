/*
 * Lets design-time tooling edit, parse and serialize a FigureYMD. Text goes in through
 * FigureYMD.Parse and comes out through ToString. The property grid rebuilds the value from its
 * Years, Months and Days flags, and the designer receives an InstanceDescriptor that names the
 * three-bool constructor. Any conversion not handled here falls through to the TypeConverter base.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Infra.XInfra.XKP.Kontrolki
{
	/// <summary>
	/// FigureYMD_TypeConverter
	/// </summary>
	public class FigureYMD_TypeConverter : TypeConverter
	{
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// The property grid calls this after a sub-property is edited. The dictionary must
			// hold boolean entries under exactly these three keys, because each one is unboxed
			// directly.
			return new FigureYMD((bool)propertyValues["Years"], (bool)propertyValues["Months"],(bool)propertyValues["Days"]);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Returns FigureYMD's own properties, so the grid shows them as expandable children;
			// their edited values are what reach CreateInstance.
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
			return pdc;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			bool b = sourceType == typeof(string);
			if (!b)
				b = base.CanConvertFrom (context, sourceType);
			return b;
		}

		public override object ConvertFrom(
			ITypeDescriptorContext context, 
			CultureInfo culture, 
			object value)
		{
			string s = value as string;
			object o = null;
			if( s!=null ) 
			{
				s = s.Trim();
				if( s.Length != 0 ) 
				{
					// A null culture falls back to the current culture, so the list separator used
					// below depends on the machine's regional settings.
					if( culture == null ) 
						culture = CultureInfo.CurrentCulture;


					// The text is split on the first character of the culture's list separator,
					// and a single part is handed to FigureYMD.Parse. Input that contains the
					// separator, and blank or whitespace-only text, leaves the result null.
					string[] values = s.Split(culture.TextInfo.ListSeparator[0]);
					if(values.Length<1)
						o = FigureYMD.Parse("");
					else
						if(values.Length==1)
							o = FigureYMD.Parse(values[0]);
				}
			}
			else
				o = base.ConvertFrom (context, culture, value);

			return o;
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			bool b = destinationType == typeof(InstanceDescriptor);
			if (!b)
				b = base.CanConvertTo (context, destinationType);
			return b;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object res = null;
			FigureYMD ms = (FigureYMD)value;

			if (destinationType == typeof(InstanceDescriptor))
			{
				// The three-bool constructor is paired with the Years, Months and Days values so
				// designer code can recreate the value as a constructor call. The argument order
				// must match that constructor.
				ConstructorInfo ci = typeof(FigureYMD).GetConstructor(new Type[] { typeof(bool), typeof(bool), typeof(bool)});
				res = new InstanceDescriptor(ci, new object[] { ms.Years, ms.Months, ms.Days } );
			}
			else
				if (destinationType == typeof(string))
					res = ms.ToString();
				else
					res = base.ConvertTo(context, culture, value, destinationType);
			return res;
		}
	}
}
