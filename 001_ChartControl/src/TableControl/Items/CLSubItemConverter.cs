/*
 * Gives the designer an InstanceDescriptor for a CLSubItem, built on the sub item's public
 * parameterless constructor, so that it can be emitted as code.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace TableControl.Items
{
	public class CLSubItemConverter : TypeConverter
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
			if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is CLSubItem))
			{
				ConstructorInfo ci = typeof(CLSubItem).GetConstructor(new Type[] {});
				if (ci != null)
				{
					// The incomplete descriptor with no arguments tells the serializer to write
					// the sub item's properties after constructing it; if no such constructor
					// exists, the base converter handles the request.
					return(new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false));
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
