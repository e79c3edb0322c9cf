/*
 * Makes a link label work as a two-state toggle for one bound design property. Each click flips an
 * on/off flag, may swap the current value for the on or off value, and reports it through
 * OnValueChanged. AddProperties subscribes to the group property named by
 * ComponentControl.Property, and Reset unsubscribes and clears them. The IsSelfUpdating flag stops
 * property notifications from feeding back into themselves. SetData and DataBind handle the
 * DefaultValue, OnValue and OffValue settings that the base class leaves alone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Utils;

namespace Belnotro.DesignCenter.View
{
	public class LinkLabelControl : FPControl
	{
		/// <summary>
		/// Toggle state, flipped by each click and set from Text only when the new text exactly
		/// equals the on or off value.
		/// </summary>
		bool _on;
		string _value;
		string _defaultValue;
		string _onValue;
        string _offValue;

        private System.Windows.Forms.LinkLabel _linkLabel;
        private System.ComponentModel.IContainer components;

		public LinkLabelControl()
		{
			InitializeComponent();
		}

        public override string Label
        {
            get
            {
                return _linkLabel.Text;
            }
            set
            {
                _linkLabel.Text = value;
            }
        }

		public override string Text
		{
			get
			{
				return _value;
			}
			set
            {
                // A null, empty or unmatched value leaves _on unchanged but is still stored and
                // reported; with OnValue "1" and OffValue "0", setting "1" makes _on true, while
                // "2" keeps the previous state.
                if (!string.IsNullOrEmpty(value))
                {
                    if (value.Equals(_onValue))
                    {
                        _on = true;
                    }
                    else if (value.Equals(_offValue))
                    {
                        _on = false;
                    }
                }
                _value = value;
                UpdateValueChanged();
			}
		}

		public string DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				if( _defaultValue != value )
				{
					// Setting the default also replaces the current value, but no value change is
					// reported here.
					_defaultValue = _value = value;

					OnPropertyChanged("DefaultValue", _defaultValue);
				}
			}
		}

		public string OnValue
		{
			get
			{
				return _onValue;
			}
			set
			{
				if( _onValue != value )
				{
					_onValue = value;

					OnPropertyChanged("OnValue", _onValue);
				}
			}
		}

		public string OffValue
		{
			get
			{
				return _offValue;
			}
			set
			{
				if( _offValue != value )
				{
					_offValue = value;

					OnPropertyChanged("OffValue", _offValue);
				}
			}
        }

        private void UpdateValueChanged()
        {
            OnValueChanged(Property, _value, m_Properties);
        }

		public override void Reset()
		{
			// Held true during the clear so that property_ValueChanged ignores any notifications
			// raised meanwhile.
			IsSelfUpdating = true;

			foreach( Property property in m_Properties )
			{
				property.ValueChanged -= new EventHandler( property_ValueChanged );
			}

			m_Properties.Clear();

			IsSelfUpdating = false;
		}

		public override void AddProperties( PropertyGroup group )
		{
			if( !string.IsNullOrEmpty( ComponentControl.Property ) )
			{
				Property property = group.GetProperty( ComponentControl.Property );

				if( property != null )
				{
					// Each subscription must be removed in Reset before the list is cleared, or
					// the handler stays attached.
					property.ValueChanged += new EventHandler( property_ValueChanged );
	
					m_Properties.Add( property );
				}
			}
		}

		private void property_ValueChanged(object sender, EventArgs e)
		{
			// Stops a change raised while forwarding from being forwarded again.
			if( !IsSelfUpdating )
			{
				IsSelfUpdating = true;

				OnValueChanged( ComponentControl.Property, ((Property)sender).Value );

				IsSelfUpdating = false;
			}
		}

		private void _linkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if( this.ContentControl != null )
			{
				ContentControl.SelectControl();
			}

            // With an empty OffValue only the flag flips and the unchanged value is reported
            // again; with OnValue "1", OffValue "0" and _on false, a click sets _on true and
            // _value "1".
            _on = !_on;
            if (!string.IsNullOrEmpty(_offValue))
            {
                if (_on)
                {
                    _value = _onValue;
                }
                else
                {
                    _value = _offValue;
                }
            }
            UpdateValueChanged();
		}

		private void _linkLabel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			OnPreviewKeyDown( e );
		}

		#region Binding

		public override bool SetData(FPControl sender, string property, object value)
		{
			// The base class handles its own properties first; true means it handled this one.
			if( base.SetData( sender, property, value ) )
			{
				return true;
			}

			// While binding is paused, nothing is applied and the call reports the property as
			// unhandled.
			if( PausedBinding )
			{
				return false;
			}

			SetBroadcast( property );

			bool handled = true;

			switch( property)
			{
				case "DefaultValue":	DefaultValue = value as string;			break;
				case "OnValue":			OnValue = value as string;				break;
				case "OffValue":		OffValue = value as string;				break;
				default:				handled = false;						break;
			}

			// Broadcast is set back to true whichever case ran.
			Broadcast = true;

			return handled;
		}

		public override bool DataBind( string property )
		{
			if( base.DataBind( property ) )
			{
				return true;
			}

			SetBroadcast( property );

			bool handled = true;

			switch( property)
			{
				// Pushes the current setting out through OnPropertyChanged instead of changing it.
				case "DefaultValue":	OnPropertyChanged( property, _defaultValue );	break;
				case "OnValue":			OnPropertyChanged( property, _onValue );		break;
				case "OffValue":		OnPropertyChanged( property, _offValue );		break;
				default:			
                    handled = false;
                    break;
			}

			Broadcast = true;

			return handled;
		}

		#endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this._linkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _linkLabel
            // 
            this._linkLabel.AutoSize = true;
            this._linkLabel.Location = new System.Drawing.Point(5, 5);
            this._linkLabel.Name = "_linkLabel";
            this._linkLabel.Size = new System.Drawing.Size(56, 13);
            this._linkLabel.TabIndex = 0;
            this._linkLabel.TabStop = true;
            this._linkLabel.Text = "Link Label";
            this._linkLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._linkLabel_PreviewKeyDown);
            this._linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabel_LinkClicked);
            // 
            // LinkLabelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._linkLabel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LinkLabelControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(67, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
