/*
 * Describes a CLSubItem to the designer as a call to its parameterless constructor, so serialized
 * code can recreate sub-items. Every other conversion is left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using System.Drawing.Design;
using TableClasses.Items;

namespace TableClasses.Items 
{
	public class CLSubItemConverter:TypeConverter 
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) return true;

				return base.CanConvertTo(context, destinationType);
			}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) && value is CLSubItem) 
			{														  
                ConstructorInfo ci = typeof(CLSubItem).GetConstructor(new Type[]{});

				// isComplete false means the descriptor alone does not rebuild the object, so
				// properties are written separately. With no such constructor the base converter
				// is used.
				if (!ReferenceEquals(ci, null)) return new InstanceDescriptor(ci, null, false);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

	
}
