/*
 * Wraps one grid data row of the story dataset, whose Data column holds XML text, and reads and
 * writes the id, data and dates straight through that row. The two creating constructors get a new
 * row, fill it, then register it with StoryDataService and GridDataManager. The row constructor
 * wraps a stored row without registering it, and the facade constructor reuses the row found by id
 * or makes a new one. Name is cached from the root element's "name" attribute whenever Data is set
 * or a row is wrapped. Equality and hashing follow GridDataId, and every member except the
 * operators throws once the object is disposed.
 */
using System;
using System.Xml;

using Belnotro.Database;
using Belnotro.Domain;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Model;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils;

using GridDataRow = Belnotro.Database.StoryDataSet.GridDataRow;

namespace Belnotro.Main.Model.Domain
{
    [Serializable]
	public sealed class GridData : IGridData, IComparable<IGridData>, IDisposable
	{
        /// <summary>
        /// Excluded from serialization, so a deserialized instance holds no row.
        /// </summary>
        [NonSerialized]
		private GridDataRow _gridDataRow;

		public GridData()
		{
			// The row must exist before any setter runs, because every setter writes into it;
			// registration waits until the fields are filled.
			_gridDataRow = StoryDataService.GetNewGridDataRow();
			GridDataId = Guid.NewGuid();
			Data = string.Empty;
			
			CreateDate = DateTime.Now;
			ModifyDate = DateTime.Now;

			StoryDataService.AddGridDataRow(_gridDataRow);
			GridDataManager.AddGridData(this);			
		}

		public GridData(string theData)
		{
			_gridDataRow = StoryDataService.GetNewGridDataRow();
			GridDataId = Guid.NewGuid();
			
			Data = theData;
			
			CreateDate = DateTime.Now;
			ModifyDate = DateTime.Now;

			StoryDataService.AddGridDataRow(_gridDataRow);
			GridDataManager.AddGridData(this);
		}

		public GridData(GridDataRow gridDataRow)
		{
			// Only caches the name from the stored XML; the row is not added to the data service
			// or the manager.
			_gridDataRow = gridDataRow;
            UpdateName();
		}

		public GridData(GridDataFacade facade)
		{
			if (facade == null)
			{
				throw new ArgumentNullException("facade", "GridData Facade cannot be null");
			}
			GridDataRow gridDataRow = null;
			// An empty id skips the lookup, so a new row is made and keeps whatever id it comes
			// with.
			if (facade.Id != Guid.Empty)
			{
				gridDataRow = StoryDataService.FindGridDataRow(facade.Id);
			}
			if (gridDataRow == null)
			{
				gridDataRow = StoryDataService.GetNewGridDataRow();
				if (facade.Id != Guid.Empty)
				{
					gridDataRow.GridDataId = facade.Id;
				}
			}
			_gridDataRow = gridDataRow;
            Data = facade.Data;

			CreateDate = facade.CreateDate;
			ModifyDate = facade.ModifyDate;

            StoryDataService.AddGridDataRow(gridDataRow);
            // Removal comes before the add, so any existing registration of this object is dropped
            // before it is registered again.
            GridDataManager.RemoveGridData(this);
            GridDataManager.AddGridData(this);
        }

        /// <summary>
        /// Any failure falls back to an empty name: malformed XML, or a root without a "name"
        /// attribute, which makes Value throw. Example: "&lt;grid name=\"Main\"/&gt;" gives "Main".
        /// </summary>
        private void UpdateName()
        {
            if (!string.IsNullOrEmpty(Data))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Data);
                    this._name = doc.DocumentElement.Attributes["name"].Value;
                }
                catch
                {
                    _name = string.Empty;
                }
                
            }
            else
            {
                _name = string.Empty;
            }
        }

		public Guid GridDataId
		{
			get
			{
				CheckDisposed();
				return _gridDataRow.GridDataId;
			}
			private set
			{
				_gridDataRow.GridDataId = value;
			}
		}

        private string _name = null;
        public string Name
        {
            get
            {
                CheckDisposed();
                // Returns an empty string rather than null if the name was never computed.
                if (_name != null)
                    return _name;
                return string.Empty;
            }
        }

		public string Data
		{
			get
			{
				CheckDisposed();
				return _gridDataRow.Data;
			}
			set
			{
				CheckDisposed();
				_gridDataRow.Data = value;
                UpdateName();
			}
		}

		/// <summary>
		/// Removal from the manager happens first and is not undone when the row delete returns
		/// false or throws a constraint exception; only a successful delete disposes.
		/// </summary>
		public bool Delete()
		{
			CheckDisposed();
			try
			{
                GridDataManager.RemoveGridData(this);
				bool result = StoryDataService.DeleteGridDataRow(_gridDataRow);
				if (result)
				{
					Dispose();
				}
				return result;
			}
			catch (System.Data.InvalidConstraintException ice)
			{
				StringUtils.PrintStackTrace(ice);
				return false;
			}
		}

		public DateTime CreateDate
		{
			get
			{
				CheckDisposed();
				return _gridDataRow.CreateDate;
			}
			private set
			{
				CheckDisposed();
				if (_gridDataRow.CreateDate != value)
				{
					_gridDataRow.CreateDate = value;
				}
			}
		}

		public DateTime ModifyDate
		{
			get
			{
				CheckDisposed();
				return _gridDataRow.ModifyDate;
			}
			private set
			{
				CheckDisposed();
				if (_gridDataRow.ModifyDate != value)
				{
					_gridDataRow.ModifyDate = value;
				}
			}
		}

		#region Object overrides

		public override string ToString()
		{
			CheckDisposed();
            return Name;
		}

		/// <summary>
		/// Any IGridData with the same id counts as equal, whatever its concrete type.
		/// </summary>
		public override bool Equals(object obj)
		{
			CheckDisposed();
			IGridData p = obj as IGridData;
			if (p != null)
			{
				return (p.GridDataId == GridDataId);
			}
			return false;
		}

		public override int GetHashCode()
		{
			CheckDisposed();
			return GridDataId.GetHashCode();
		}

		public static bool operator ==(GridData a, GridData b)
		{
			if (Object.ReferenceEquals(a, b))
			{
				return true;
			}
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			return a.Equals(b);
		}
	
		public static bool operator !=(GridData a, GridData b)
		{
			return !(a == b);
		}

		#endregion

		#region IComparable<IGridData>

		/// <summary>
		/// Orders by Data text first and id second, by comparing formatted strings with the current
		/// culture. Example: Data "a" sorts before Data "b" whatever the ids; a null other sorts
		/// first.
		/// </summary>
		public int CompareTo(IGridData other)
		{
			CheckDisposed();
			if (other == null)
			{
				return 1;
			}
			else
			{
                string compareTo = String.Format("E {0}-{1}", Data, GridDataId);
                string compareFrom = String.Format("E {0}-{1}", other.Data, other.GridDataId);
                return compareTo.CompareTo(compareFrom);
			}
		}

		#endregion

		#region IDisposable Members

		private void CheckDisposed()
		{
			lock (this)
			{
				if (Disposed)
				{
					throw new ObjectDisposedException("GridData", "Object is already disposed");
					
				}
			}
		}

		private bool Disposed
		{
			get
			{
				bool result;
				lock(this)
				{
					result = m_isDisposed;
				}
				return result;
			}
		}

		/// <summary>
		/// Only sets the flag, because Cleanup is empty; afterwards even Equals and GetHashCode
		/// throw ObjectDisposedException.
		/// </summary>
		public void Dispose()
		{
			lock(this)
			{
				if (!m_isDisposed)
				{
					Cleanup();
					m_isDisposed = true;

					// Since this object's base has no unmanaged resources
					// I don't need to have a destructor to cleanup the base's
					// unmanaged resources. Therefore I don't need to execute any
					// code in this destructor so I can just call this line.
					GC.SuppressFinalize(this);
				}
			}
		}

		private void Cleanup()
		{
		}

		~GridData()
		{
			Cleanup();
		}

		#endregion

		private bool m_isDisposed = false;

	}
}
