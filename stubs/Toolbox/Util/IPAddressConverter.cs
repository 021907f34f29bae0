// Stand-in for the toolbox's IP address converter of IPADDR parameter values.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;

namespace QuataTro.Util
{
	/// <summary>
	/// Converts IPADDR values: a 32 bit number (network order) or a dotted quad to a dotted quad, and a typed
	/// address to a dotted quad or "Invalid".
	/// </summary>
	public class IPAddressConverter : TypeConverter
	{
		/// <summary>A number gives its dotted quad; anything else is written as it is.</summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			uint number;
			if (destinationType == typeof(string) && value != null && uint.TryParse(value.ToString(), NumberStyles.None, CultureInfo.InvariantCulture, out number))
				return new IPAddress(new byte[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number }).ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>The dotted quad of a typed address, or "Invalid" when it is not four numbers 0-255.</summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string[] parts = ((string)value).Trim().Split('.');
			byte[] bytes = new byte[4];
			if (parts.Length != 4)
				return "Invalid";
			for (int i = 0; i < 4; i++)
			{
				if (!byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out bytes[i]))
					return "Invalid";
			}
			return new IPAddress(bytes).ToString();
		}
	}
}
