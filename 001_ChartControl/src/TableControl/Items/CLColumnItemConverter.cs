/*
 * Lets the Windows Forms designer write a CLColumnItem as code by converting it to an
 * InstanceDescriptor that names the item's public parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using TableControl.Items;


namespace TableControl.Items
{
	public class CLColumnItemConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return(true);
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{

			if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is CLColumnItem))
			{
				CLColumnItem p = (CLColumnItem) value;
                
				ConstructorInfo ci = typeof(CLColumnItem).GetConstructor(new Type[] {});
				if (ci != null)
				{
					// The descriptor has no arguments and isComplete is false, so the serializer
					// emits a plain constructor call and then writes the item's properties
					// separately; without that constructor, the base converter handles the
					// request.
					return(new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false));
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
