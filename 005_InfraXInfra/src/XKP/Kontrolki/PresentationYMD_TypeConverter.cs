/*
 * Lets design-time tooling edit, parse and serialize a PresentationYMD. String input goes through
 * PresentationYMD.Parse and string output through ToString. The property grid rebuilds the value
 * from its Description and Figure sub-properties, and designer code is produced as a call to the
 * two-argument constructor. Everything else is left to the TypeConverter base.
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
	/// PresentationYMD_TypeConverter
	/// </summary>
	public class PresentationYMD_TypeConverter : TypeConverter
	{
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// Runs after a sub-property edit in the grid. The dictionary must hold a
			// YMD_DescriptionEnum under "Description" and a FigureYMD under "Figure", because both
			// are cast directly.
			return new PresentationYMD((YMD_DescriptionEnum)propertyValues["Description"], (FigureYMD)propertyValues["Figure"]);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Reporting PresentationYMD's own properties lets the grid expand it into Description
			// and Figure, whose values later reach CreateInstance.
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
					if( culture == null ) 
						culture = CultureInfo.CurrentCulture;


					// Text is split on the first character of the culture's list separator (the
					// current culture when none is given). Only a single part is parsed; text
					// containing the separator, or blank text, returns null.
					string[] values = s.Split(culture.TextInfo.ListSeparator[0]);
					if(values.Length==1)
						o = PresentationYMD.Parse(values[0]);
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
			// The cast comes before the destination check, so this method expects a
			// PresentationYMD for every destination type.
			PresentationYMD p = (PresentationYMD)value;

			if (destinationType == typeof(InstanceDescriptor))
			{
				// The constructor is found by its parameter types, and the arguments must follow
				// the same order. This lets designer code recreate the value as a constructor
				// call.
				ConstructorInfo ci = typeof(PresentationYMD).GetConstructor(new Type[] { typeof(YMD_DescriptionEnum), typeof(FigureYMD) });
				res = new InstanceDescriptor(ci, new object[] { p.Description, p.Figure } );
			}
				else
					if (destinationType == typeof(string))
					{
						// Produces text such as "short MD" or "empty", which ConvertFrom accepts
						// back.
						res = p.ToString();
					}
					else
						res = base.ConvertTo(context, culture, value, destinationType);
			return res;
		}
	}
}
