/*
 * Maps rows of the Calendar table to calendar objects and, once a row is loaded, attaches its
 * plist blob and the calendar items that belong to it. Deserialize pulls every row through the
 * data access serializer, which then runs the method marked PostDeserialization. That method first
 * refreshes the shared cache from CalendarCacheBase and then reads items from it. When the cache
 * has no items for the calendar, it falls back to a query on CalendarItem filtered by calendar id.
 * Some columns sit in private raw properties behind public converting ones.
 */
using System;
using System.Linq;
using Evrefen.Common.PList;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
	[Table( TableName = "Calendar" )]
	[Serializable]
	internal class Calendar : CalendarCacheBase, ICalendar
	{
		[MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
		public uint? Id { get; private set; }

		[MappingField( FieldName = "store_id" )]
		public uint StoreId { get; set; }

		private string _title;

		[MappingField]
		public string Title
		{
			get
			{
				// The placeholder is translated only on read; the backing field keeps the raw
				// column value exactly as stored or set.
				if( string.Equals( _title, "DEFAULT_TASK_CALENDAR_NAME" ) )
				{
					return "Default Task Calendar";
				}

				return _title;
			}
			set
			{
				_title = value;
			}
		}

		[MappingField( FieldName = "flags" )]
		public uint Number { get; set; }

		[MappingField]
		public string Color { get; set; }

		[MappingField( FieldName = "color_is_display" )]
		private bool? IsColorDisplayedInternal { get; set; }

		/// <summary>
		/// A NULL color_is_display column reads as false.
		/// </summary>
		public bool IsColorDisplayed
		{
			get
			{
				return IsColorDisplayedInternal ?? default( bool );
			}
			set
			{
				IsColorDisplayedInternal = value;
			}
		}

		[MappingField]
		public string Type { get; set; }

		[MappingField( FieldName = "External_id" )]
		public string ExternalId { get; set; }

		[MappingField( FieldName = "External_id_tag" )]
		public string ExternalIdTag { get; set; }

		/// <summary>
		/// Raw plist bytes. They are parsed into ExternalRepository after loading, which stays null
		/// when they are empty or cannot be parsed.
		/// </summary>
		[MappingField( FieldName = "External_rep" )]
		private byte[] ExternalRepositoryInternal { get; set; }

		public PlistRoot ExternalRepository { get; private set; }

		[MappingField]
		public string UUId { get; set; }

		// Referenced Objects
		public ICalendarItem[] Items { get; private set; }

		internal Calendar( IDataAccess dataAccess )
			: base( dataAccess )
		{}

		internal static Calendar[] Deserialize( IDataAccess dataAccess )
		{
			return dataAccess.Serializer.DeserializeArray<Calendar>();
		}

		public override string ToString()
		{
			return "Id:{0};StoreId{1};Number:{2};Title:{3};Color:{4};Type:{5};ColorDisplayed:{6}".FormatPlaceHolders( Id,
			                                                                                                           StoreId,
			                                                                                                           Number,
			                                                                                                           Title,
			                                                                                                           Color,
			                                                                                                           Type,
			                                                                                                           IsColorDisplayed );
		}

		[PostDeserialization]
		private void PostDeserialization()
		{
			// Runs before the item lookup below, which reads the shared CalendarItems cache.
			InitOrUpdateCache( false );

			// Deserialize External Repository
			try
			{
				if( ExternalRepositoryInternal != null && ExternalRepositoryInternal.Length > 0 )
				{
					using( var stream = new System.IO.MemoryStream( ExternalRepositoryInternal ) )
					{
						ExternalRepository = PlistRoot.Load( stream );
					}
				}
			}
			catch( Exception ex )
			{
				// A bad blob is only traced: ExternalRepository stays null and item loading still
				// runs.
				Common.Trace.WriteLine( null, System.Diagnostics.TraceLevel.Info, ex );
			}

			// Deserialize Calendar Items
			try
			{
				ICalendarItem[] localItems;

				// Without an id or an analyzer, the calendar gets an empty item list and no query
				// is made.
				if( Id != null && Manager.Analyzer != null )
				{
					var items = CalendarCacheBase.CalendarItems.Where( i => i.CalendarId == Id );
					// If no cached item matches, a direct query on calendar_id runs, so an empty
					// calendar costs one query per load. A null query result becomes an empty
					// array.
					if( !items.Any() )
					{
						localItems = CalendarItem.DeserializeByCalendarId( Manager, Id.Value ) ?? new ICalendarItem[ 0 ];
					}
					else
					{
						localItems = items.ToArray();
					}
				}
				else
				{
					localItems = new ICalendarItem[ 0 ];
				}

				// Items gets a fresh array that is not shared with the query result.
				Items = new ICalendarItem[ localItems.Length ];
				localItems.CopyTo( Items, 0 );
			}
			catch( Exception ex )
			{
				// On failure Items keeps its previous value, which is null on a freshly
				// deserialized object.
				Common.Trace.WriteLine( null, System.Diagnostics.TraceLevel.Info, ex );
			}
		}
	}
}
