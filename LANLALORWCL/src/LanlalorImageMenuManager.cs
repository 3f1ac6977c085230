/*
 * Holds the one colour scheme that all menu entries share and records which entries have already
 * taken up the current colours. NotifyChangeColors empties that record.
 */
using System.Collections;

namespace LANLALOR.WCL{
	public class LanlalorImageMenuManager{

		private LanlalorImageMenuColors _menuColors = new LanlalorImageMenuColors();
		private Hashtable _changedColorMenuMap = new Hashtable();
		private static LanlalorImageMenuManager _instance = new LanlalorImageMenuManager();

		private LanlalorImageMenuManager(){
		}
		public static LanlalorImageMenuManager GetInstance()
		{
			return _instance;
		}

		public void NotifyChangeColors(){
			_changedColorMenuMap.Clear();
		}
		
		public bool RequiredChange(LanlalorImageMenuItem menuItem){
			// Example: after a reset, the first call for an entry stores it and returns true, and
			// every later call returns false until the next reset.
			if( _changedColorMenuMap.Contains(menuItem) == true ){
				return false;
			}
			_changedColorMenuMap[menuItem] = true;	//the value of entry does not important.
			return true;
		}
		public LanlalorImageMenuColors MenuColors{
			get{
				return _menuColors;
			}
		}
	}
}
