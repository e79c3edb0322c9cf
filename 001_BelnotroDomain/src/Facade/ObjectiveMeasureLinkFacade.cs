using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

namespace Belnotro.Domain.Facade
{
	/// <summary>
	/// Provides facade for ObjectiveMeasureLink entity.
	/// </summary>
	[Serializable()]
	public sealed class ObjectiveMeasureLinkFacade : IComparable<ObjectiveMeasureLinkFacade>, IDisposable
	{
		#region private member variables

		private int m_objectiveMeasureLinkId;
		private int m_measureId;
		private int m_objectiveId;
		/// <summary>
		/// Stored as a byte, so a weight ranges from 0 to 255.
		/// </summary>
		private byte m_weight;
		private DateTime m_createDate;
		private DateTime m_modifyDate;
		private readonly IStory m_story;
		/// <summary>
		/// Read and written only under m_disposeLock.
		/// </summary>
		private bool m_isDisposed;
		private readonly object m_disposeLock = new object();

		#endregion

		#region constructors & destructor
		/// <summary>
		/// Initializes a new instance of the ObjectiveMeasureLinkFacade class.
		/// </summary>
		public ObjectiveMeasureLinkFacade()
		{
			// The clock is read once so a new link starts with equal create and modify dates.
			DateTime now = DateTime.Now;
			CreateDate = now;
			ModifyDate = now;
		}

		/// <summary>
		/// Initializes a new instance of the ObjectiveMeasureLinkFacade class.
		/// </summary>
		/// <param name="story">The story to which this facade belongs.</param>
		/// <param name="objectiveMeasureLink">The ObjectiveMeasureLink.</param>
		/// <exception cref="ArgumentNullException">objectiveMeasureLink is null.</exception>
		public ObjectiveMeasureLinkFacade(IStory story, IObjectiveMeasureLink objectiveMeasureLink)
		{
			// The link is checked before the story, so when both are null the exception names
			// objectiveMeasureLink.
			if (objectiveMeasureLink == null)
			{
				throw new ArgumentNullException("objectiveMeasureLink");
			}
			if (story == null)
			{
				throw new ArgumentNullException("story");
			}
			// The story is fixed for the life of the facade; Update replaces only the copied
			// values.
			m_story = story;
			Update(objectiveMeasureLink);
		}

		/// <summary>
		/// Destructors this instance.
		/// </summary>
		~ObjectiveMeasureLinkFacade()
		{
			// Passes false so the finalizer never touches managed objects, which may already be
			// collected.
			Dispose(false);
		}

		#endregion

		#region public methods

		/// <summary>
		/// Updates this instance.
		/// </summary>
		/// <param name="objectiveMeasureLink">The ObjectiveMeasureLink.</param>
		/// <exception cref="ArgumentNullException">objectiveMeasureLink is null.</exception>
		public void Update(IObjectiveMeasureLink objectiveMeasureLink)
		{
			if (objectiveMeasureLink == null)
			{
				throw new ArgumentNullException("objectiveMeasureLink");
			}
			// Copies every value out of the source, and the facade keeps no reference to it.
			ObjectiveMeasureLinkId = objectiveMeasureLink.ObjectiveMeasureLinkId;
			MeasureId = objectiveMeasureLink.MeasureId;
			ObjectiveId = objectiveMeasureLink.ObjectiveId;
			Weight = objectiveMeasureLink.Weight;
			CreateDate = objectiveMeasureLink.CreateDate;
			ModifyDate = objectiveMeasureLink.ModifyDate;
		}

		/// <summary>
		/// Gets the ObjectiveMeasureLink identifier.
		/// </summary>
		public int ObjectiveMeasureLinkId
		{
			get
			{
				CheckDisposed();
				return m_objectiveMeasureLinkId;
			}
			// Set only through Update, and unlike the other setters it skips the disposal check.
			private set
			{
				m_objectiveMeasureLinkId = value;
			}
		}

		/// <summary>
		/// Gets or sets the measure id associated with this object.
		/// </summary>
		public int MeasureId
		{
			get
			{
				CheckDisposed();
				return m_measureId;
			}
			set
			{
				CheckDisposed();
				m_measureId = value;
			}
		}

		/// <summary>
		/// Gets the associated IMeasure object.
		/// </summary>
		public IMeasure Measure
		{
			get
			{
				CheckDisposed();
				// Searches the story's pages on every read and returns null when no page has this
				// measure id, or when the facade was made without a story.
				if (m_story == null)
				{
					return null;
				}
				return m_story.Pages.FirstOrDefault(v => v.MeasureId == m_measureId);
			}
		}

		/// <summary>
		/// Gets or sets the objective Id associated with this object.
		/// </summary>
		public int ObjectiveId
		{
			get
			{
				CheckDisposed();
				return m_objectiveId;
			}
			set
			{
				CheckDisposed();
				m_objectiveId = value;
			}
		}

		/// <summary>
		/// Gets the associated IObjective object.
		/// </summary>
		public IObjective Objective
		{
			get
			{
				CheckDisposed();
				// Resolved through ObjectiveManager on every read and never cached here.
				return ObjectiveManager.GetObjective(m_objectiveId);
			}
		}

		/// <summary>
		/// Gets or sets the weight.
		/// </summary>
		public byte Weight
		{
			get
			{
				CheckDisposed();
				return m_weight;
			}
			set
			{
				CheckDisposed();
				m_weight = value;
			}
		}


		/// <summary>
		/// Gets or sets the date the ObjectiveMeasureLink was created.
		/// </summary>
		public DateTime CreateDate
		{
			get
			{
				CheckDisposed();
				return m_createDate;
			}
			private set
			{
				CheckDisposed();
				m_createDate = value;
			}
		}

		/// <summary>
		/// Gets or sets the date the ObjectiveMeasureLink was last modified.
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
				CheckDisposed();
				return m_modifyDate;
			}
			private set
			{
				CheckDisposed();
				m_modifyDate = value;
			}
		}

		/// <summary>
		/// Returns a String that represents the current ObjectiveMeasureLinkFacade object
		/// </summary>
		/// <returns>A string representing object's state.</returns>
		public override string ToString()
		{
			if (Disposed)
			{
				return string.Format("ObjectiveMeasureLinkFacade {0} is Disposed", m_objectiveMeasureLinkId);
			}
			return string.Format("ObjectiveId: {0}, MeasureId: {1}", ObjectiveId, MeasureId);
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current
		/// <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
		/// <filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			// Null or any other type returns false.
			ObjectiveMeasureLinkFacade objectiveMeasureLink = obj as ObjectiveMeasureLinkFacade;
			if (objectiveMeasureLink != null)
			{
				// When either identifier is above zero, links match on identifier alone. When both
				// are zero or below they match on their measure and objective pair, so two
				// new links between the same measure and objective are equal.
				if (ObjectiveMeasureLinkId > 0 || objectiveMeasureLink.ObjectiveMeasureLinkId > 0)
				{
					return ObjectiveMeasureLinkId == objectiveMeasureLink.ObjectiveMeasureLinkId;
				}
				return MeasureId == objectiveMeasureLink.MeasureId && ObjectiveId == objectiveMeasureLink.ObjectiveId;
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like ObjectiveMeasureLinkFacade
		/// </returns>
		/// <exception cref="T:System.ObjectDisposedException">This instance is already disposed.</exception>
		public override int GetHashCode()
		{
			// The hash follows Equals: the identifier when above zero, otherwise the measure
			// and objective pair. It throws ObjectDisposedException once disposed.
			CheckDisposed();
			if (m_objectiveMeasureLinkId > 0)
			{
				return m_objectiveMeasureLinkId.GetHashCode();
			}
			return m_measureId ^ (m_objectiveId << 16);
		}

		/// <summary>
		/// Compares two ObjectiveMeasureLink objects for equality.
		/// </summary>
		/// <param name="itemA">The first instance to compare.</param>
		/// <param name="itemB">The second instance to compare.</param>
		/// <returns>True if the state of both items, are the same, else false.</returns>
		public static bool operator ==(ObjectiveMeasureLinkFacade itemA, ObjectiveMeasureLinkFacade itemB)
		{
			if (ReferenceEquals(itemA, itemB))
			{
				return true;
			}
			// Casting to object keeps these null checks from calling this operator again. The case
			// where both are null was already handled by ReferenceEquals above.
			if ((object)itemA == null || (object)itemB == null)
			{
				return false;
			}
			return itemA.Equals(itemB);
		}

		/// <summary>
		/// Compares two ObjectiveMeasureLink objects for non-equality.
		/// </summary>
		/// <param name="itemA">The first instance to compare.</param>
		/// <param name="itemB">The second instance to compare.</param>
		/// <returns>False if the state of both items, are the same, else true.</returns>
		public static bool operator !=(ObjectiveMeasureLinkFacade itemA, ObjectiveMeasureLinkFacade itemB)
		{
			// Defined through == so the two operators always agree.
			return !(itemA == itemB);
		}

		/// <summary>
		/// Compares this instance with a specified object and indicates 
		/// whether this instance's ObjectiveMeasureLinkId precedes, follows, or appears in the same position
		/// in the sort order as the value of the other object's ObjectiveMeasureLinkId property.
		/// </summary>
		/// <param name="other">An ObjectiveMeasureLink object to compare to this instance.</param>
		/// <returns>
		/// CompareTo returns one of the following three values based upon the comparison of ObjectiveMeasureLinkFacade properties:
		/// Less than zero:  Precedes the other parameter in the sort order.
		/// Zero: Occurs in the same position in the sort order as the other parameter.
		/// Greater than zero: Follows the other parameter in the sort order.
		/// </returns>
		/// <exception cref="T:System.ObjectDisposedException">This instance is already disposed.</exception>
		public int CompareTo(ObjectiveMeasureLinkFacade other)
		{
			CheckDisposed();
			// A null other sorts before every instance.
			if (other == null)
			{
				return 1;
			}
			// Only the identifier orders links, so links sharing an identifier compare as zero
			// even when their measure or objective differ.
			return ObjectiveMeasureLinkId.CompareTo(other.ObjectiveMeasureLinkId);
		}
		#endregion

		#region private methods
		private void CheckDisposed()
		{
			lock (m_disposeLock)
			{
				if (Disposed)
				{
					throw new ObjectDisposedException("ObjectiveMeasureLinkFacade", "Object is already disposed");
				}
			}
		}

		private bool Disposed
		{
			get
			{
				// Reads the flag under the lock without throwing, unlike CheckDisposed.
				bool isDisposed;
				lock (m_disposeLock)
				{
					isDisposed = m_isDisposed;
				}
				return isDisposed;
			}
		}

		private void Dispose(bool disposing)
		{
			// If not already disposed
			lock (m_disposeLock)
			{
				// Checking the flag under the lock makes repeated or concurrent Dispose calls run
				// cleanup only once.
				if (!m_isDisposed)
				{
					//Clean up any unmanaged resources here first.
					ReleaseUnmanagedResources();

					// Managed cleanup runs only on an explicit Dispose, never from the finalizer.
					if (disposing)
					{
						ReleaseManagedResources();
					}

					//Mark as disposed so that this object cannot be disposed twice. 
					m_isDisposed = true;
				}
			}
		}

		/// <summary>
		/// Releases the resources (other than memory) held by this object.
		/// This is called from the non-public and non-virtual Dispose(bool) method. 
		/// It can be called from the finalize method DON'T THROW EXCEPTIONS FROM THIS METHOD.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
		private void ReleaseUnmanagedResources()
		{
		}
		/// <summary>
		/// Releases any managed resources held by this object.
		/// This is called from the non-public and non-virtual Dispose(bool) method.
		/// DON'T THROW EXCEPTIONS FROM THIS METHOD.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
		private void ReleaseManagedResources()
		{
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases all unmanaged resources and performs other cleanup operations before the
		/// <see cref="ObjectiveMeasureLinkFacade"/> is reclaimed by garbage collection.
		/// </summary>
		public void Dispose()
		{
			//Call our own non-public implementation.
			Dispose(true);

			//Tell the garbage collector that the object doesn't require any
			//cleanup when collected since Dispose was called explicitly.
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
