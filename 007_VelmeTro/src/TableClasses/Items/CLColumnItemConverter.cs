/*
 * Lets the Windows Forms designer write a CLColumnItem into generated code by describing it as a
 * call to its parameterless constructor. Any other conversion goes to the base TypeConverter.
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
	public class CLColumnItemConverter:TypeConverter 
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) return true;

				return base.CanConvertTo(context, destinationType);
			}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) && value is CLColumnItem) 
			{														  
                CLColumnItem ColumnItem = (CLColumnItem)value;
				ConstructorInfo ci = typeof(CLColumnItem).GetConstructor(new Type[]{});

				// isComplete is false, so the serializer also writes the item's property values
				// after the constructor call. Without a parameterless constructor the base
				// converter handles the request.
				if (!ReferenceEquals(ci, null)) return new InstanceDescriptor(ci, null, false);
				}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

	
}
