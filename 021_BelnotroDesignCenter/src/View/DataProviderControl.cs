using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.View
{
	/// <summary>
	/// Supplies a list to bound controls through its "Data" property, chosen by Text: "Components",
	/// "Pages", "Connections" or "Data".
	/// </summary>
	public class DataProviderControl : FPControl
	{
		#region Globals

		object[] _data;
		Model.PropertyGroup _group;
		string _value;

        #endregion Globals

        #region Constructor

        public DataProviderControl()
			: base()
		{
			// Subscribes only when a design manager exists, and Dispose unsubscribes under the
			// same check.
			if (DesignControl.Manager != null)
			{
				DesignControl.Manager.LoadingPage += new EventHandler(StoryContentChanged);
				DesignControl.Manager.PageContentChanged += new EventHandler(PageContentChanged);
				DesignControl.Manager.GroupChanged += new DesignControl.GroupChangedEventHandler(GroupEvent);
				DesignControl.Manager.ApplicationManager.StoryContentChanged += new EventHandler(StoryContentChanged);
			} // end if
		} // end contructor

		#endregion Constructor

		#region Properties

		public object[] Data
		{
			get { return _data; }
			set { _data = value; OnPropertyChanged("Data", _data); }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Keeps property values pointing at live IDs when components are grouped or ungrouped, and
		/// runs only when this provider serves "Components".
		/// </summary>
		void GroupEvent(bool grouped, Guid group, Guid[] components)
		{
			if ("Components".Equals(_value))
			{
				List<GenericItem<FPControl, string>> plisteners = GetListeners("Data");

				if (plisteners != null)
				{
					// get applicable properties
					List<Belnotro.DesignCenter.Model.Property> props = new List<Belnotro.DesignCenter.Model.Property>();

					// Gathers the properties of every control bound to "Data", once each, so a
					// property shared by several listeners is rewritten only once.
					foreach (GenericItem<FPControl, string> item in plisteners)
					{
						foreach(Belnotro.DesignCenter.Model.Property prop in item.Key.GetProperties())
						{
							if (!props.Contains(prop))
							{
								props.Add(prop);
							} // end if
						} // end foreach
					} // end foreach

					// update items as need
					bool updated;
					List<string> items;
					string[] tempArray;
					string tempStr;

					foreach (Belnotro.DesignCenter.Model.Property prop in props)
					{
						updated = false;
						items = new List<string>(prop.Values);

						// On grouping, each listed component ID is dropped and the group ID added
						// once. For values [A, B, C] grouping A and B into G gives [C, G].
						if (grouped == true) // replace components with group
						{
							foreach (Guid cid in components)
							{
								tempStr = cid.ToString();

								if (items.Contains(tempStr))
								{
									items.Remove(tempStr);
									tempStr = group.ToString();

									if (!items.Contains(tempStr))
									{
										items.Add(tempStr);
									} // end if

									updated = true;
								} // end if
							} // end for
						}
						else // just remove group
						{
							// On ungrouping, the component IDs come back only when the group ID
							// was present, and none is added twice.
							tempStr = group.ToString();

							if (items.Contains(tempStr))
							{
								items.Remove(tempStr);

								foreach (Guid cid in components)
								{
									tempStr = cid.ToString();

									if (!items.Contains(tempStr))
									{
										items.Add(tempStr);
									} // end if
								} // end foreach

								updated = true;
							} // end if
						} // end if

						// update changes
						if (updated == true)
						{
							// The change goes through ChangePropertyCommand with the old and new
							// values before the property is overwritten, so prop.Values still
							// holds the old list when the command receives it.
							tempArray = items.ToArray();
							DesignControl.Manager.ChangePropertyCommand(prop.Component.ID, prop.ParentGroup.ID, prop.Name, prop.Values, tempArray);
							prop.Values = tempArray;
						} // end if
					} // end foreach
				} // end if
			} // end if
		} // end method GroupEvent

		/// <summary>
		/// Set the properties that are supported by this control
		/// </summary>
		/// <param name="group">The group of properties to be added</param>
		public override void AddProperties(Model.PropertyGroup group)
		{
			_group = group;
		} // end method AddProperties

		/// <summary>
		/// Pushes the refreshed component list to listeners, only while serving "Components".
		/// </summary>
		void PageContentChanged(object sender, EventArgs e)
		{
			if ("Components".Equals(_value))
			{
				OnPropertyChanged("Data", DesignControl.Manager.GetComponents());
			} // end if
		} // end method PageContenetChanged

		/// <summary>
		/// Handles both page loading and story changes, and pushes pages or connections to match
		/// the current source.
		/// </summary>
		void StoryContentChanged(object sender, EventArgs e)
		{
			if ("Pages".Equals(_value))
			{
				OnPropertyChanged("Data", DesignControl.Manager.ApplicationManager.GetPagesFromCurrent());
			}
			else if ("Connections".Equals(_value))
			{
				OnPropertyChanged("Data", DesignControl.Manager.ApplicationManager.GetConnectionsFromCurrent());
			} // end if
		} // end method StoryContentChanged

		public override string Text
		{
			get
			{
				return _value;
			} // end get
			set
			{
				_value = value;

				// While a model loads, "Components" skips the refresh and falls through to the
				// next checks. Choosing "Connections" here refreshes nothing until a story event
				// or DataBind.
				if (DesignControl.Manager.LoadingModel == false && "Components".Equals(_value))
				{
					PageContentChanged(null, null);
				} // end if
				else if ("Pages".Equals(_value))
				{
					StoryContentChanged(null, null);

				} // end if
				else if ("Data".Equals(_value))
				{
					OnPropertyChanged("Data", _data);
				} // end if

				OnValueChanged(Property, _value);
			} // end set
		} // end property Text

		/// <summary>
		/// Returns false while binding is paused or the property is unknown. Broadcast is always
		/// turned back on afterwards.
		/// </summary>
		public override bool SetData(FPControl sender, string property, object value)
		{
			if (PausedBinding)
			{
				return false;
			} // end if

			SetBroadcast(property);

			bool result = true;

			switch (property)
			{
				// value
				case "Value":
					{
						Text = value as string;
						break;
					} // end case

				// data
				case "Data":
					{
						Data = value as object[];
						break;
					} // end case

				default:
					{
						result = false;
						break;
					} // end case
			} // end switch

			Broadcast = true;

			return result;
		} // end method SetData

		/// <summary>
		/// Re-sends the current value or list on request. An unknown source under "Data" sends
		/// nothing but still returns true.
		/// </summary>
		public override bool DataBind(string property)
		{
			SetBroadcast(property);

			bool result = true;

			switch (property)
			{
				// value
				case "Value":
					{
						OnPropertyChanged("Value", Text);
						break;
					} // end case

				// data
				case "Data":
					{
						if ("Components".Equals(_value))
						{
							OnPropertyChanged("Data", DesignControl.Manager.GetComponents());
						}
						else if ("Pages".Equals(_value))
						{
							OnPropertyChanged("Data", DesignControl.Manager.ApplicationManager.GetPagesFromCurrent());
						}
						else if ("Connections".Equals(_value))
						{
							OnPropertyChanged("Data", DesignControl.Manager.ApplicationManager.GetConnectionsFromCurrent());
						} // end if

						break;
					} // end case

				default:
					{
						result = false;
						break;
					} // end case
			} // end switch

			Broadcast = true;

			return result;
		} // end method DataBind

		protected override void Dispose(bool disposing)
		{
			if (disposing && DesignControl.Manager != null)
			{
				// These are new delegates made from the same methods, which compare equal to the
				// ones added in the constructor, so -= removes them.
				DesignControl.Manager.LoadingPage -= new EventHandler(StoryContentChanged);
				DesignControl.Manager.PageContentChanged -= new EventHandler(PageContentChanged);
				DesignControl.Manager.GroupChanged -= new DesignControl.GroupChangedEventHandler(GroupEvent);
				DesignControl.Manager.ApplicationManager.StoryContentChanged -= new EventHandler(StoryContentChanged);
			} // end if

			base.Dispose(disposing);
		} // end method Dispose

		#endregion Methods
	} // end class DataProviderControl
} // end namespace
