/*
 * Wraps a filter wheel, which may be driven through an ASCOM driver, moved by hand (Manual),
 * absent (None) or OnCamera, behind one set of properties. The constructor fixes the type. For
 * Ascom it asks for a driver id through the Chooser when SDK.AscomFWID is empty, reads the display
 * name from the profile, creates the driver and can connect at once. Connected, SelectedSlot and
 * SelectedFilter then branch on FWType. ToTCP turns the state into key=value lines, and Dispose
 * disconnects and releases the ASCOM driver.
 */
using ASCOM.DriverAccess;
using ASCOM.Utilities;
using System;
using System.Windows.Forms;

namespace SDK2
{
	public class sFilterWheel : IDisposable
	{
		private string privateName;

		private int privateNbSlots;

		private string[] privateFWNames;

		private FilterWheel fw;

		private string _SelectedFilter;

		private int _SelectedSlot;

		private bool _Connected;

		public eFWType FWType { get; internal set; }

		public string Name
		{
			get
			{
				return privateName;
			}
			set
			{
				privateName = value;
			}
		}

		public int NbSlots
		{
			get
			{
				return privateNbSlots;
			}
			set
			{
				privateNbSlots = value;
			}
		}

		public string[] FWNames
		{
			get
			{
				return privateFWNames;
			}
			set
			{
				privateFWNames = value;
			}
		}

		public bool Connected
		{
			get
			{
				// A Manual wheel reports connected whatever the stored flag holds.
				if (FWType == eFWType.Manual)
				{
					return true;
				}
				return _Connected;
			}
			set
			{
				switch (FWType)
				{
				case eFWType.None:
				case eFWType.OnCamera:
					break;
				// For a Manual wheel the assigned value is ignored: it is always marked connected
				// and the slot is reset to 0.
				case eFWType.Manual:
					_Connected = true;
					SelectedSlot = 0;
					break;
				case eFWType.Ascom:
					try
					{
						Console.WriteLine((!value) ? "Déconnexion Ascom fw" : "Connexion Ascom fw");
						fw.Connected = value;
						_Connected = value;
						// On connect the slot count and names are copied from the driver, so a
						// driver with 5 names gives NbSlots 5.
						if (value)
						{
							NbSlots = fw.Names.Length;
							FWNames = new string[NbSlots];
							for (int num = 0; num < NbSlots; num++)
							{
								FWNames[num] = fw.Names[num];
							}
						}
					}
					catch
					{
						// Any driver failure leaves the wrapper disconnected and shows a message
						// box.
						_Connected = false;
						Console.WriteLine("Erreur connexion/déconnexion fw Ascom");
						MessageBox.Show("Erreur connexion/déconnexion roue à filtres", "ASCOM driver");
					}
					break;
				}
			}
		}

		public int SelectedSlot
		{
			get
			{
				int result;
				// A disconnected wheel reports slot 0. Types not listed in the switch below return
				// the stored _SelectedSlot.
				if (!Connected)
				{
					result = 0;
				}
				else
				{
					int num = _SelectedSlot;
					switch (FWType)
					{
					case eFWType.Ascom:
						// For Ascom the position is read live from the driver, not from the cached
						// field.
						num = fw.Position;
						break;
					case eFWType.Manual:
						num = _SelectedSlot;
						break;
					case eFWType.None:
						break;
					}
					result = num;
				}
				return result;
			}
			set
			{
				switch (FWType)
				{
				case eFWType.None:
				case eFWType.OnCamera:
					break;
				case eFWType.Manual:
					// Manual accepts 0 through NbSlots inclusive. Values outside that range are
					// dropped without notice.
					if (value >= 0 && value <= NbSlots)
					{
						_SelectedSlot = value;
					}
					break;
				case eFWType.Ascom:
				{
					Console.WriteLine("Ascom fw, demande position : " + value);
					// Negative positions are ignored for Ascom.
					if (value < 0)
					{
						break;
					}
					try
					{
						FilterWheel filterWheel = fw;
						// The driver's Position takes a short. The cached slot and filter name
						// change only after the driver accepts the move.
						filterWheel.Position = (short)value;
						_SelectedSlot = value;
						_SelectedFilter = fw.Names[value];
					}
					catch (Exception ex)
					{
						Console.WriteLine("Erreur position " + value + " ascom fw " + ex.Message);
					}
					break;
				}
				}
			}
		}

		public string SelectedFilter
		{
			get
			{
				return _SelectedFilter;
			}
			set
			{
				// Ascom and OnCamera wheels ignore writes here; for Ascom the name is set by the
				// SelectedSlot setter.
				switch (FWType)
				{
				case eFWType.None:
					_SelectedFilter = "NONE";
					break;
				case eFWType.Manual:
					_SelectedFilter = value;
					break;
				}
			}
		}

		public sFilterWheel(eFWType pType, bool pAutoconnect)
		{
			switch (pType)
			{
			case eFWType.Ascom:
			{
				if (string.IsNullOrEmpty(SDK.AscomFWID))
				{
					Chooser chooser = new Chooser();
					chooser.DeviceType = "FilterWheel";
					SDK.AscomFWID = chooser.Choose(SDK.AscomFWID);
					if (string.IsNullOrEmpty(SDK.AscomFWID))
					{
						// If the Chooser returns no id, construction stops without creating a
						// driver or setting FWType to Ascom.
						break;
					}
				}
				Profile profile = new Profile(true);
				profile.DeviceType = "FilterWheel";
				privateName = profile.GetValue(SDK.AscomFWID, "");
				profile.Dispose();
				fw = new FilterWheel(SDK.AscomFWID);
				FWType = eFWType.Ascom;
				if (pAutoconnect)
				{
					try
					{
						// The Connected setter already fills the names and catches its own errors.
						// This block reads them again, and on failure zeroes the count and
						// rethrows so the outer catch logs it.
						Connected = true;
						try
						{
							privateNbSlots = fw.Names.Length;
							privateFWNames = new string[privateNbSlots];
							for (int i = 0; i < privateNbSlots; i++)
							{
								privateFWNames[i] = fw.Names[i];
							}
						}
						catch
						{
							privateNbSlots = 0;
							throw;
						}
					}
					catch (Exception ex)
					{
						Console.WriteLine("Erreur fw : " + ex.Message);
					}
				}
				break;
			}
			case eFWType.None:
				// Choosing None clears the stored driver id, so the next Ascom construction
				// prompts again.
				SDK.AscomFWID = string.Empty;
				break;
			case eFWType.Manual:
				FWType = pType;
				break;
			case eFWType.OnCamera:
				break;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~sFilterWheel()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the Ascom type holds a driver; errors while disconnecting or disposing it are
			// swallowed.
			switch (FWType)
			{
			case eFWType.Ascom:
				try
				{
					FilterWheel obj = fw;
					if (obj != null)
					{
						obj.Connected = false;
						fw.Dispose();
					}
				}
				catch
				{
				}
				break;
			case eFWType.None:
			case eFWType.Manual:
			case eFWType.OnCamera:
				break;
			}
		}

		public void AscomSetup()
		{
			if (FWType == eFWType.Ascom)
			{
				// After the driver's setup dialog the names are read again so the cache matches
				// the driver. On failure the count is zeroed and the exception propagates.
				fw.SetupDialog();
				try
				{
					privateNbSlots = fw.Names.Length;
					privateFWNames = new string[privateNbSlots];
					for (int i = 0; i < privateNbSlots; i++)
					{
						privateFWNames[i] = fw.Names[i];
					}
				}
				catch
				{
					privateNbSlots = 0;
					throw;
				}
			}
		}

		public string ToTCP()
		{
			string text = string.Empty;
			text = text + "Type=" + FWType.ToString() + Environment.NewLine;
			// A None wheel sends only the Type line. Other types add the name, the slot count, one
			// SlotN line per slot and the selected slot.
			if (FWType == eFWType.None)
			{
				return text;
			}
			text = text + "Name=" + Name + Environment.NewLine;
			text = text + "Slots=" + NbSlots + Environment.NewLine;
			for (int i = 0; i < NbSlots; i++)
			{
				text = text + "Slot" + i + "=" + FWNames[i] + Environment.NewLine;
			}
			text = text + "Selected=" + SelectedSlot + Environment.NewLine;
			return text;
		}

		public int GetPosition()
		{
			return SelectedSlot;
		}

		public string GetFilterName(int pFilter)
		{
			// Reads straight from the driver, so it needs an Ascom wheel and an index within the
			// driver's names.
			return fw.Names[pFilter];
		}
	}
}
