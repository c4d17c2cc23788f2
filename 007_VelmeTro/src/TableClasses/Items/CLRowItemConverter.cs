/*
 * Gives the designer an InstanceDescriptor for a CLRowItem built from its parameterless
 * constructor, so generated code can recreate rows. Other conversions fall to the base
 * TypeConverter.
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
	public class CLRowItemConverter:TypeConverter 
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor)) return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			 if (destinationType == typeof(InstanceDescriptor) && value is CLRowItem) 
			 {														  
                CLRowItem RowItem = (CLRowItem)value;
				ConstructorInfo ci = typeof(CLRowItem).GetConstructor(new Type[]{});

				// Passing false for isComplete leaves the serializer to write the row's properties
				// after constructing it. If no parameterless constructor exists, the base
				// converter handles the request.
				if (!ReferenceEquals(ci, null)) return new InstanceDescriptor(ci, null, false);
			 }

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

	
}
