/*
 * Data carriers for spatial records: a named attribute value with its unit and type, and a point
 * record that groups position, time, product, attributes and points.
 */
using System;
using System.Collections.Generic;
using Trimble.Ag.FarmModel.Spatial;

namespace Interface_TRIMBLE.Classes
{
	internal class MeterValue : ICloneable
	{
		internal string key;
		internal object value;
		internal string unit;
		internal Type type;

		/// <summary>
		/// Copies the four fields into a new instance; value is copied as a reference, so a mutable
		/// object behind it stays shared with the original.
		/// </summary>
		public MeterValue Clone()
		{
			return new MeterValue
			{
				key = key,
				value = value,
				unit = unit,
				type = type
			};
		}

		object ICloneable.Clone()
		{
			return new MeterValue
			{
				key = key,
				value = value,
				unit = unit,
				type = type
			};
		}
	}

    internal struct SpatialValue
	{
		public double latitude { get; set; }
        public double longitude { get; set; }
        public double? elevation { get; set; }
        public DateTime timeStamp { get; set; }
        public string product { get; set; }
        public List<MeterValue> atts { get; set; }
        public List<Trimble.Ag.FarmModel.Spatial.Point> points { get; set; }
    }
}
