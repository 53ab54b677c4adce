/*
 * Turns optional WhatsApp message search criteria into database filters; each unset criterion adds
 * nothing, so an empty instance gives an empty array.
 */
namespace Evrefen.IDeviceLib.Data
{
	using System;
	using System.Collections.Generic;

	using Evrefen.Serialization.Helper;

	[Serializable]
	public class WhatsAppSearchCriterias : ISearchCriterias
	{
		#region Properties

		public uint? ChatID { get; set; }

		public string Text { get; set; }

		public DateTime? ReceivedDate { get; set; }

		public Filter[] DeserializationFilter
		{
			get
			{
				var rv = new List<Filter>();

				if (this.ChatID.HasValue)
				{
					rv.Add(new Filter("ZCHATSESSION", this.ChatID));
				}

				if (!this.Text.IsNullOrTrimmedEmpty())
				{
					// Matches any message whose text contains the given text.
					rv.Add(new Filter("ZTEXT", this.Text, FilterType.PartOf));
				}

				if (this.ReceivedDate.HasValue)
				{
					// Covers the given moment up to exactly one day later, with the time of day
					// kept rather than cut back to midnight.
					rv.Add(new Filter("ZMESSAGEDATE", (this.ReceivedDate.Value.ToUnixDateTime().FixToUnixDateTime()), FilterType.GreaterEqual));
					rv.Add(new Filter("ZMESSAGEDATE", (this.ReceivedDate.Value.AddDays(1).ToUnixDateTime().FixToUnixDateTime()), FilterType.Lesser));
				}

				return rv.ToArray();
			}
		}

		#endregion
	}
}
