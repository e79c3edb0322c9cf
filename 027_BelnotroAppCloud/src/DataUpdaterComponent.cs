/*
 * Fetches one kind of reference data (model categories, story categories or item groups) from a
 * web service on a background worker, either at once or when a one-shot timer fires. A successful
 * fetch records a version through Persister, writes the result to an isolated-storage cache file
 * with DataContractSerializer and hands it to Manager.InvokeTrigger. GetCurrentData reads that
 * cache and falls back to data embedded in resources. Subscription, CacheName, Persister and
 * Manager must be set before Start. On a communication failure the fetch is retried with a growing
 * delay.
 */
namespace Belnotro.AppCloud
{
	using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Timers;
	using System.IO;
	using System.IO.IsolatedStorage;
	using System.Runtime.Serialization;
	using System.ServiceModel;
    using Belnotro.AppCloud.Properties;
	
	public class DataUpdaterComponent : System.ComponentModel.Component
	{
		/// <summary>
		/// Intervals of this many milliseconds or fewer mean no delay: Start then runs the fetch at
		/// once instead of arming the timer.
		/// </summary>
		public const Int32 EmptyInterval = 1;	// interval precision not great below certain value
		/// <summary>
		/// Step of the retry back-off: after the nth failed fetch, the next attempt waits n times
		/// this many minutes.
		/// </summary>
		public const Int32 DefaultRetryMinutes = 5;

		public DataUpdateManager.Persister Persister { get; set; }
		public DataUpdateManager.SubscriptionType Subscription { get; set; }
		public String CacheName { get; set; }
		public DataUpdateManager Manager { get; set; }
		/// <summary>
		/// Counts failed fetches; while it is still zero, a failure also publishes the cached or
		/// embedded data so the manager receives something.
		/// </summary>
		public Int32 AttemptCounter { get; set; }
		/// <summary>
		/// The timer keeps the interval as milliseconds, and setting it also arms the timer when
		/// the value is above EmptyInterval or disarms it otherwise.
		/// </summary>
		public TimeSpan Interval
		{
			get { return TimeSpan.FromMilliseconds(scheduleTimer.Interval); }
			set 
			{ 
				scheduleTimer.Interval = value.TotalMilliseconds;
				scheduleTimer.Enabled = (scheduleTimer.Interval > EmptyInterval);
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Timers.Timer scheduleTimer;
		private System.ComponentModel.BackgroundWorker workerThread;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer starts at 1 ms, which equals EmptyInterval, so until Interval is set, Start
		/// runs the fetch immediately.
		/// </summary>
		private void InitializeComponent()
		{
			this.workerThread = new System.ComponentModel.BackgroundWorker();
			this.scheduleTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.scheduleTimer)).BeginInit();
			// 
			// workerThread
			// 
			this.workerThread.WorkerSupportsCancellation = true;
			this.workerThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerThread_DoWork);
			this.workerThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerThread_RunWorkerCompleted);
			// 
			// scheduleTimer
			// 
			this.scheduleTimer.Interval = 1D;
			this.scheduleTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.scheduleTimer_Elapsed);
			((System.ComponentModel.ISupportInitialize)(this.scheduleTimer)).EndInit();

		}

		#endregion
		public DataUpdaterComponent()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Registering with the container ties this component's disposal to the container's.
		/// </summary>
		public DataUpdaterComponent(System.ComponentModel.IContainer container)
		{
			///<summary>
			/// Required for Windows.Forms Class Composition Designer support
			///</summary>

			container.Add(this);
			InitializeComponent();
		}

		// Occurs when background operation has completed, has been canceled, or has raised an exception.
		public event RunWorkerCompletedEventHandler RunWorkerCompleted
		{
			add { m_runWorkerCompletedHandler += value; }
			remove { m_runWorkerCompletedHandler -= value; }
		}
		/// <summary>
		/// Backing delegate for RunWorkerCompleted; OnRunWorkerCompleted invokes it only when a
		/// handler is attached.
		/// </summary>
		private RunWorkerCompletedEventHandler m_runWorkerCompletedHandler;
		protected void OnRunWorkerCompleted(RunWorkerCompletedEventArgs args)
		{
			if (m_runWorkerCompletedHandler != null)
				m_runWorkerCompletedHandler(this, args);
		}

		/// <summary>
		/// With a delay set, only the timer is armed and its Elapsed handler starts the worker
		/// later; otherwise the worker starts now.
		/// </summary>
		public void Start()
		{
			if (scheduleTimer.Interval > EmptyInterval)
			{
				scheduleTimer.Enabled = true;
				return;
			}
			
			scheduleTimer.Enabled = false;
			workerThread.RunWorkerAsync();
		}

		/// <summary>
		/// Errors of the kinds caught here are swallowed, so the caller gets null when neither the
		/// cache nor the embedded resource yields data.
		/// </summary>
		public Object GetCurrentData()
		{
			Object data = null;
			try
			{
				data = this.GetCachedData();
			}
			catch (NotImplementedException)
			{
			}
			catch (FileNotFoundException)
			{
			}
			
			try
			{
				if (data == null)
				{
					data = this.GetEmbeddedData();
				}
			}
			catch (NotImplementedException)
			{
			}
			return data;
		}
		
		#region Private Methods

		private IsolatedStorageFile GetIsolatedStorageFile()
		{
			return IsolatedStorageFile.GetMachineStoreForDomain();
		}
		
		/// <summary>
		/// Opens the file named CacheName in the machine-scoped isolated store for the domain, with
		/// no sharing.
		/// </summary>
		private Stream GetCacheFileStream(FileMode mode, FileAccess access)
		{
			IsolatedStorageFile iStorageFile = this.GetIsolatedStorageFile();
			IsolatedStorageFileStream iStorageStream = null;
			iStorageStream = new IsolatedStorageFileStream(this.CacheName, mode, access, FileShare.None, iStorageFile);
			return iStorageStream;
		}
		
		/// <summary>
		/// The cache file is deleted only while no background fetch is running.
		/// </summary>
		private void KillCacheFile()
		{
			if (this.workerThread == null || !workerThread.IsBusy)
			{
				IsolatedStorageFile iFile = this.GetIsolatedStorageFile();
				iFile.DeleteFile(this.CacheName);
			}
		}
		
		/// <summary>
		/// FileMode.Create replaces any existing cache file with the new serialized data.
		/// </summary>
		private void SetCachedData(Object data)
		{
			Stream cacheFileStream = this.GetCacheFileStream(FileMode.Create, FileAccess.Write);
			try
			{
				SerializeData(cacheFileStream, data);
			}
			finally
			{
				cacheFileStream.Close();
			}
		}
		
		/// <summary>
		/// FileNotFoundException is caught before IOException, from which it derives, so a missing
		/// cache returns null without logging; other read or format errors are logged and the cache
		/// file is deleted.
		/// </summary>
		private Object GetCachedData()
		{
			Stream cacheFileStream = null;
			try
			{
				cacheFileStream = this.GetCacheFileStream(FileMode.Open, FileAccess.Read);
				return DeserializeData(cacheFileStream);
			}
			catch (FileNotFoundException)
			{
				return null;
			}
			catch (IOException ioe)
			{
				Belnotro.FaultTracking.LogException(ioe, "Non-Fatal Error logged");
				KillCacheFile();
				return null;
			}
			catch (XmlException xe)
			{
				Belnotro.FaultTracking.LogException(xe, "Non-Fatal Error logged");
				KillCacheFile();
				return null;
			}
			catch (SerializationException se)
			{
				Belnotro.FaultTracking.LogException(se, "Non-Fatal Error logged");
				cacheFileStream.Close();
				KillCacheFile();
				return null;
			}
			finally
			{
				if (cacheFileStream != null)
				{
					cacheFileStream.Close();
				}
			}
		}

		/// <summary>
		/// Uses the byte resource that matches Subscription; any other subscription value yields
		/// null.
		/// </summary>
		private Object GetEmbeddedData()
		{
			switch (this.Subscription)
			{
				case (DataUpdateManager.SubscriptionType.StoryCategory) :
					{
						MemoryStream BrowseStream = new MemoryStream(global::Belnotro.AppCloud.Properties.Resources.StoryCategories);
						try
						{
							return DeserializeData(BrowseStream);
						}
						finally
						{
							BrowseStream.Close();
						}
					}

				case (DataUpdateManager.SubscriptionType.ModelCategory) :
					{
						MemoryStream BrowseStream = new MemoryStream(global::Belnotro.AppCloud.Properties.Resources.ModelCategories);
						try
						{
							return DeserializeData(BrowseStream);
						}
						finally
						{
							BrowseStream.Close();
						}
					}

				case (DataUpdateManager.SubscriptionType.ItemGroup) :
					{
						MemoryStream BrowseStream = new MemoryStream(global::Belnotro.AppCloud.Properties.Resources.ItemGroups);
						try
						{
							return DeserializeData(BrowseStream);
						}
						finally
						{
							BrowseStream.Close();
						}
					}

				default:
					return null;
			} 
				
		}

		/// <summary>
		/// Both category subscriptions share the Category[] contract and ItemGroup uses Group[];
		/// any other subscription reads nothing and returns null.
		/// </summary>
		private Object DeserializeData(Stream stream)
		{
			Object data = null;
			switch (this.Subscription)
			{
				case (DataUpdateManager.SubscriptionType.StoryCategory) :
				case (DataUpdateManager.SubscriptionType.ModelCategory) :
				{
					DataContractSerializer serializer = new DataContractSerializer(typeof(Category[]));
					data = serializer.ReadObject(stream);
					break;
				}
				
				case (DataUpdateManager.SubscriptionType.ItemGroup) :
				{
					DataContractSerializer serializer = new DataContractSerializer(typeof(Group[]));
					data = serializer.ReadObject(stream);
					break;
				}
			}
			return data;
		}
		
		/// <summary>
		/// Uses the same type choice as DeserializeData, so a cached file reads back with the
		/// contract it was written with.
		/// </summary>
		private void SerializeData(Stream stream, Object data)
		{
			switch (this.Subscription)
			{
				case (DataUpdateManager.SubscriptionType.StoryCategory) :
				case (DataUpdateManager.SubscriptionType.ModelCategory) :
				{
					DataContractSerializer serializer = new DataContractSerializer(typeof(Category[]));
					serializer.WriteObject(stream, data);
					break;
				}
				
				case (DataUpdateManager.SubscriptionType.ItemGroup) :
				{
					DataContractSerializer serializer = new DataContractSerializer(typeof(Group[]));
					serializer.WriteObject(stream, data);
					break;
				}
			}
		}

		#endregion

		#region Timer and Background Worker Events

		/// <summary>
		/// The timer would otherwise keep firing, so each run disables it and a later fetch needs
		/// Start again.
		/// </summary>
		private void scheduleTimer_Elapsed(Object sender, ElapsedEventArgs e)
		{
			scheduleTimer.Enabled = false;    // fire once only
			workerThread.RunWorkerAsync();
		}
		
		/// <summary>
		/// Only CommunicationException is handled here; any other exception ends the work and
		/// reaches RunWorkerCompleted through its Error property.
		/// </summary>
		private void workerThread_DoWork(Object sender, DoWorkEventArgs e)
		{
			Object data = null;
			try
			{
				switch (Subscription)
				{
					case DataUpdateManager.SubscriptionType.ModelCategory:
					{
						Services.ItemReferenceDataService service = new Belnotro.AppCloud.Services.ItemReferenceDataService();
						data = service.GetCategoriesForType(ItemType.Model);
						break;
					}
	
					case DataUpdateManager.SubscriptionType.StoryCategory:
					{
						Services.ItemReferenceDataService service = new Belnotro.AppCloud.Services.ItemReferenceDataService();
						data = service.GetCategoriesForType(ItemType.Story);
						break;
					}
	
					case DataUpdateManager.SubscriptionType.ItemGroup:
					{
						Services.ItemReferenceDataService service = new Belnotro.AppCloud.Services.ItemReferenceDataService();
						data = service.GetGroups();
						break;
					}
				}
				// A subscription that matches no case leaves data null, and that null is still
				// cached and passed to the trigger.
				this.Persister.WriteDataVersion(this.CacheName, new Version());
				SetCachedData(data);
				Manager.InvokeTrigger(this.Subscription, data);
			}
			catch (CommunicationException)
			{
				// Example: the first failure (counter 0) publishes current data and waits 5
				// minutes, the second waits 10 and the third waits 15.
				if (this.AttemptCounter == 0)
				{
					data = GetCurrentData();
					Manager.InvokeTrigger(this.Subscription, data);
				}
				this.AttemptCounter += 1;
				this.Interval = TimeSpan.FromMinutes(AttemptCounter * DefaultRetryMinutes);
				// The delay is now at least DefaultRetryMinutes, so Start arms the timer rather
				// than calling RunWorkerAsync on the worker, which is still busy.
				this.Start();
			}
		}

		/// <summary>
		/// Forwards the worker's result, cancellation or error to subscribers of this component's
		/// RunWorkerCompleted event.
		/// </summary>
		private void workerThread_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
		{
			OnRunWorkerCompleted(e);
		}

		#endregion
	}
}
