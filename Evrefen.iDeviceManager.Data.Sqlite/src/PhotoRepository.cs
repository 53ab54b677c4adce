/*
 * Stores and reads photo file records in the LocalPhotos set of an Entity Framework context,
 * converting between PhotoTable rows and PhotoFileInfo objects through one mapper. Every public
 * operation is an explicit IPhotoRepository member, and most return early with an empty list,
 * null, false or nothing when the token is already cancelled. Saves stage upserts through
 * AddOrUpdate and then commit once. Deletes by object or id all end in the private PhotoTable
 * overload of DeleteAsync.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Data.Sqlite.Mapper;
using Evrefen.iDeviceManager.Data.Sqlite.Tables;
namespace Evrefen.iDeviceManager.Data.Sqlite
{
	public sealed class PhotoRepository : IPhotoRepository
	{
		readonly DatabaseContext _context;
		/// <summary>
		/// Created on first use and then reused by every call on this instance.
		/// </summary>
		readonly Lazy<PhotoTableMapper> _mapper;
		/// <summary>
		/// Page size for the id-batch load.
		/// </summary>
		const int MaxTake = 100;
		public PhotoRepository( DatabaseContext context )
		{
			_context = context;
			_mapper = new Lazy<PhotoTableMapper>( () => new PhotoTableMapper() );
		}
		async Task<IReadOnlyList<PhotoFileInfo>> IPhotoRepository.LoadAsync( CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return new List<PhotoFileInfo>();
			}
			var entities = await _context.LocalPhotos.ToListAsync( token )
				.ConfigureAwait( false );
			return _mapper.Value.Map( entities );
		}
		async Task<PhotoFileInfo> IPhotoRepository.LoadAsync( Guid id, CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return null;
			}
			// SingleOrDefaultAsync throws if more than one row has this id.
			var entity = await _context.LocalPhotos.SingleOrDefaultAsync( p => p.Id == id, token )
				.ConfigureAwait( false );
			return _mapper.Value.Map( entity );
		}
		async Task<IReadOnlyList<PhotoFileInfo>> IPhotoRepository.LoadAsync( IEnumerable<Guid> ids, CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return null;
			}
			
			// this is neccessary to fix problem with indexes, see:
			// https://github.com/aspnet/EntityFramework/issues/7236
			var idsCopy = ids.ToArray();
			// Rows are read in pages of MaxTake, for example 250 matches give pages of 100, 100
			// and 50.
			var tableList = new List<PhotoTable>();
			var skip = 0;
			List<PhotoTable> entities;
			do
			{
				if ( token.IsCancellationRequested )
				{
					break;
				}
				// Ordering by Id keeps Skip stable from page to page.
				entities = await _context.LocalPhotos
					.Where( p => idsCopy.Contains( p.Id ) )
					.OrderBy( p => p.Id )
					.Skip( skip )
					.Take( MaxTake )
					.ToListAsync( token )
					.ConfigureAwait( false );
				tableList.AddRange( entities );
				skip += MaxTake;
			}
			while ( entities.Count == MaxTake );
			return _mapper.Value.Map( tableList );
		}
		async Task<PhotoFileInfo> IPhotoRepository.LoadAsync( string fileName, CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return null;
			}
			// in database isn't unique constrain to column name
			var entity = await _context.LocalPhotos.FirstOrDefaultAsync( p => p.Name == fileName, token )
				.ConfigureAwait( false );
			return _mapper.Value.Map( entity );
		}
		async Task<bool> IPhotoRepository.ExistsAsync( Guid id, CancellationToken token )
		{
			return await ExistsAsync( id, token );
		}
		async Task IPhotoRepository.SaveAsync( PhotoFileInfo source, CancellationToken token )
		{
			if ( source != null && !token.IsCancellationRequested )
			{
				AddOrUpdate( source );
				await _context.SaveChangesAsync( token );
			}
		}
		async Task IPhotoRepository.SaveAsync( IEnumerable<PhotoFileInfo> source, CancellationToken token )
		{
			// Duplicates are removed by PhotoFileInfo equality, and the whole batch is committed
			// with one SaveChangesAsync.
			var entities = source.Distinct()
				.ToArray();
			if ( entities.Any() && !token.IsCancellationRequested )
			{
				foreach ( var entity in entities )
				{
					AddOrUpdate( entity );
				}
				await _context.SaveChangesAsync( token );
			}
		}
		async Task IPhotoRepository.DeleteAsync( PhotoFileInfo source, CancellationToken token )
		{
			await DeleteAsync( source, token );
		}
		async Task IPhotoRepository.DeleteAsync( IEnumerable<PhotoFileInfo> source, CancellationToken token )
		{
			var uniqueSource = source.Distinct()
				.ToArray();
			if ( uniqueSource.Any() && !token.IsCancellationRequested )
			{
				// AsEnumerable loads every row into memory and matches ids there. Ids with no row
				// are ignored.
				_context.LocalPhotos.RemoveRange( _context.LocalPhotos.AsEnumerable()
					.Where( cb =>
						uniqueSource.Any( b =>
							b.Id == cb.Id
						)
					)
				);
				await _context.SaveChangesAsync( token );
			}
		}
		async Task IPhotoRepository.DeleteAsync( Guid id, CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return;
			}
			var entity = await _context.LocalPhotos.SingleOrDefaultAsync( p => p.Id == id, token )
				.ConfigureAwait( false );
			// When no row matches, entity is null and the PhotoTable overload does nothing.
			await DeleteAsync( entity, token );
		}
		async Task<bool> ExistsAsync( Guid id, CancellationToken token )
		{
			if ( token.IsCancellationRequested )
			{
				return false;
			}
			var exists = await _context.LocalPhotos.AnyAsync( p => p.Id == id, token )
				.ConfigureAwait( false );
			return exists;
		}
		async Task DeleteAsync( PhotoFileInfo source, CancellationToken token )
		{
			if ( source != null )
			{
				// The mapped table supplies only the Id. The row actually removed is looked up in
				// the set.
				var table = _mapper.Value.Map( source );
				await DeleteAsync( table, token );
			}
		}
		async Task DeleteAsync( PhotoTable source, CancellationToken token )
		{
			if ( source != null && !token.IsCancellationRequested )
			{
				var entity = _context.LocalPhotos.AsEnumerable()
					.FirstOrDefault( cb =>
						source.Id == cb.Id
					);
				if ( entity != null )
				{
					_context.LocalPhotos.Remove( entity );
					await _context.SaveChangesAsync( token );
				} 
			}
		}
		void AddOrUpdate( PhotoFileInfo source )
		{
			var entry = _mapper.Value.Map( source );
			// Copying the Id back means the caller's object carries the same Id as the staged row.
			source.Id = entry.Id;
			// The Migrations AddOrUpdate matches on the key: it inserts when no row has that key
			// and updates the row otherwise.
			_context.LocalPhotos.AddOrUpdate( entry );
		}
	}
}
