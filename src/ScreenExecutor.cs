/*
 * Applies a configurable series of changes to the static Screen settings each time the action
 * runs. The serialized itemTable lists steps in order; each step's method flag picks the call
 * switch or the assignment switch, its itemNameUin picks the Screen member, and its itemNumber is
 * matched against the uin of entries in that member's list. The first matching entry supplies the
 * value or arguments, which are written straight to Screen. No target object is held because every
 * member touched is static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Action;
 
/// <summary>
/// Carries the Screen group name and derives from AccessActionBase; all behaviour is in the
/// DoAction override.
/// </summary>
[Group("Screen")]
public class ScreenExecutor : AccessActionBase
{
	/// <summary>
	/// One step; rows run in list order, so when two rows touch the same setting the later one
	/// wins.
	/// </summary>
	[Serializable]
	private class ItemTable
	{
		/// <summary>
		/// Key compared with the case labels in DoAction; an unknown key, or one belonging to the
		/// other branch, makes the row do nothing.
		/// </summary>
		public int itemNameUin;
		/// <summary>
		/// Compared with each entry's uin in the member's list; only the first equal entry is used.
		/// </summary>
		public int itemNumber;
		/// <summary>
		/// Chooses between calling SetResolution and assigning a Screen property.
		/// </summary>
		public bool method;
		public bool opened = false;
	}

	/// <summary>
	/// Executed top to bottom by DoAction; an empty list means nothing happens.
	/// </summary>
	[SerializeField]
	private List<ItemTable> itemTable = new List<ItemTable>();	private int[] ObjectUins = {2095320071, 95235165, 872814173, 208266468, -525323264, 151257961, 1409551413, 87295069, -418826064, 1877080148, 266624477, };
	/// <summary>
	/// Every VariableData class holds one value for the Screen property of the same name plus a
	/// hidden uin, so one executor can keep several alternative values per property and pick one
	/// per row.
	/// </summary>
	[System.Serializable]
	private class VariableDataBoolautorotateToLandscapeLeft
	{
		/// <summary>
		/// Not displayed in the inspector; duplicate uins are not rejected, and the first one in
		/// the list shadows the rest.
		/// </summary>
		[HideInInspector]
		public int uin;

		public bool autorotateToLandscapeLeft;
	}

	[SerializeField]
	private List<VariableDataBoolautorotateToLandscapeLeft> VariableDataBoolautorotateToLandscapeLeftItems = new List<VariableDataBoolautorotateToLandscapeLeft>();

	[System.Serializable]
	private class VariableDataBoolautorotateToLandscapeRight
	{
		[HideInInspector]
		public int uin;

		public bool autorotateToLandscapeRight;
	}

	[SerializeField]
	private List<VariableDataBoolautorotateToLandscapeRight> VariableDataBoolautorotateToLandscapeRightItems = new List<VariableDataBoolautorotateToLandscapeRight>();

	[System.Serializable]
	private class VariableDataBoolautorotateToPortrait
	{
		[HideInInspector]
		public int uin;

		public bool autorotateToPortrait;
	}

	[SerializeField]
	private List<VariableDataBoolautorotateToPortrait> VariableDataBoolautorotateToPortraitItems = new List<VariableDataBoolautorotateToPortrait>();

	[System.Serializable]
	private class VariableDataBoolautorotateToPortraitUpsideDown
	{
		[HideInInspector]
		public int uin;

		public bool autorotateToPortraitUpsideDown;
	}

	[SerializeField]
	private List<VariableDataBoolautorotateToPortraitUpsideDown> VariableDataBoolautorotateToPortraitUpsideDownItems = new List<VariableDataBoolautorotateToPortraitUpsideDown>();

	[System.Serializable]
	private class VariableDataBoolfullScreen
	{
		[HideInInspector]
		public int uin;

		public bool fullScreen;
	}

	[SerializeField]
	private List<VariableDataBoolfullScreen> VariableDataBoolfullScreenItems = new List<VariableDataBoolfullScreen>();

	[System.Serializable]
	private class VariableDataBoollockCursor
	{
		[HideInInspector]
		public int uin;

		public bool lockCursor;
	}

	[SerializeField]
	private List<VariableDataBoollockCursor> VariableDataBoollockCursorItems = new List<VariableDataBoollockCursor>();

	[System.Serializable]
	private class VariableDataScreenOrientationorientation
	{
		[HideInInspector]
		public int uin;

		public ScreenOrientation orientation;
	}

	[SerializeField]
	private List<VariableDataScreenOrientationorientation> VariableDataScreenOrientationorientationItems = new List<VariableDataScreenOrientationorientation>();

	[System.Serializable]
	private class VariableDataBoolshowCursor
	{
		[HideInInspector]
		public int uin;

		public bool showCursor;
	}

	[SerializeField]
	private List<VariableDataBoolshowCursor> VariableDataBoolshowCursorItems = new List<VariableDataBoolshowCursor>();

	/// <summary>
	/// The int is handed to Screen.sleepTimeout as stored, with no range check here.
	/// </summary>
	[System.Serializable]
	private class VariableDataIntsleepTimeout
	{
		[HideInInspector]
		public int uin;

		public int sleepTimeout;
	}

	[SerializeField]
	private List<VariableDataIntsleepTimeout> VariableDataIntsleepTimeoutItems = new List<VariableDataIntsleepTimeout>();

	/// <summary>
	/// Arguments for the four-argument SetResolution overload, which adds a preferred refresh rate.
	/// </summary>
	[System.Serializable]
	private class MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRate
	{
		[HideInInspector]
		public int uin;

		public int width;
		public int height;
		public bool fullscreen;
		public int preferredRefreshRate;
	}

	[SerializeField]
	private List<MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRate> MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems = new List<MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRate>();

	/// <summary>
	/// Arguments for the three-argument SetResolution overload, which takes no refresh rate.
	/// </summary>
	[System.Serializable]
	private class MethodArgumentIntwidthIntheightBoolfullscreen
	{
		[HideInInspector]
		public int uin;

		public int width;
		public int height;
		public bool fullscreen;
	}

	[SerializeField]
	private List<MethodArgumentIntwidthIntheightBoolfullscreen> MethodArgumentIntwidthIntheightBoolfullscreenItems = new List<MethodArgumentIntwidthIntheightBoolfullscreen>();
	
	/// <summary>
	/// Walks itemTable once; each row does at most one lookup and one write to Screen, and a missed
	/// lookup is skipped without error.
	/// </summary>
	public override void DoAction (params object [] data) {
		// Count is captured before the loop, so rows added during the loop are not run and
		// removing rows during it would make the indexer throw.
		for (int cnt = 0, j = itemTable.Count; cnt < j; cnt++) {
			ItemTable item = itemTable[cnt];

			if (item.method) {
				switch (item.itemNameUin) {
				// Both method cases call Screen.SetResolution; the key chooses which argument
				// list, and so which overload, is searched.
				case 266624477:
					for (int i = 0, iMax = MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems.Count; i < iMax; i++) {
						if (MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems[i].uin == item.itemNumber) {
							Screen.SetResolution(MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems[i].width, MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems[i].height, MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems[i].fullscreen, MethodArgumentIntwidthIntheightBoolfullscreenIntpreferredRefreshRateItems[i].preferredRefreshRate);
							break;
						}
					}
					break;
				case 1877080148:
					for (int i = 0, iMax = MethodArgumentIntwidthIntheightBoolfullscreenItems.Count; i < iMax; i++) {
						if (MethodArgumentIntwidthIntheightBoolfullscreenItems[i].uin == item.itemNumber) {
							Screen.SetResolution(MethodArgumentIntwidthIntheightBoolfullscreenItems[i].width, MethodArgumentIntwidthIntheightBoolfullscreenItems[i].height, MethodArgumentIntwidthIntheightBoolfullscreenItems[i].fullscreen);
							break;
						}
					}
					break;
				}
			} else {
				// Assignment branch; every case repeats the same search-and-assign shape for one
				// Screen property.
				switch (item.itemNameUin) {				
				case 2095320071:
					// For example, a row with method false, key 2095320071 and itemNumber 7,
					// against entries with uin 5 (true) and uin 7 (false), skips uin 5, sets
					// autorotateToLandscapeLeft to false and stops searching; without uin 7 the
					// setting is untouched.
					for (int i = 0, iMax = VariableDataBoolautorotateToLandscapeLeftItems.Count; i < iMax; i++) {
						if (VariableDataBoolautorotateToLandscapeLeftItems[i].uin == item.itemNumber) {
							Screen.autorotateToLandscapeLeft = VariableDataBoolautorotateToLandscapeLeftItems[i].autorotateToLandscapeLeft;
							break;
						}
					}
				// This break leaves the switch; the one inside the loop only stops the search.
				break;
				case 95235165:
					for (int i = 0, iMax = VariableDataBoolautorotateToLandscapeRightItems.Count; i < iMax; i++) {
						if (VariableDataBoolautorotateToLandscapeRightItems[i].uin == item.itemNumber) {
							Screen.autorotateToLandscapeRight = VariableDataBoolautorotateToLandscapeRightItems[i].autorotateToLandscapeRight;
							break;
						}
					}
				break;
				case 872814173:
					for (int i = 0, iMax = VariableDataBoolautorotateToPortraitItems.Count; i < iMax; i++) {
						if (VariableDataBoolautorotateToPortraitItems[i].uin == item.itemNumber) {
							Screen.autorotateToPortrait = VariableDataBoolautorotateToPortraitItems[i].autorotateToPortrait;
							break;
						}
					}
				break;
				case 208266468:
					for (int i = 0, iMax = VariableDataBoolautorotateToPortraitUpsideDownItems.Count; i < iMax; i++) {
						if (VariableDataBoolautorotateToPortraitUpsideDownItems[i].uin == item.itemNumber) {
							Screen.autorotateToPortraitUpsideDown = VariableDataBoolautorotateToPortraitUpsideDownItems[i].autorotateToPortraitUpsideDown;
							break;
						}
					}
				break;
				// Rows apply in order, so a fullScreen row placed after a SetResolution row sets
				// the flag again after that call's fullscreen argument.
				case -525323264:
					for (int i = 0, iMax = VariableDataBoolfullScreenItems.Count; i < iMax; i++) {
						if (VariableDataBoolfullScreenItems[i].uin == item.itemNumber) {
							Screen.fullScreen = VariableDataBoolfullScreenItems[i].fullScreen;
							break;
						}
					}
				break;
				case 151257961:
					for (int i = 0, iMax = VariableDataBoollockCursorItems.Count; i < iMax; i++) {
						if (VariableDataBoollockCursorItems[i].uin == item.itemNumber) {
							Screen.lockCursor = VariableDataBoollockCursorItems[i].lockCursor;
							break;
						}
					}
				break;
				case -418826064:
					for (int i = 0, iMax = VariableDataScreenOrientationorientationItems.Count; i < iMax; i++) {
						if (VariableDataScreenOrientationorientationItems[i].uin == item.itemNumber) {
							Screen.orientation = VariableDataScreenOrientationorientationItems[i].orientation;
							break;
						}
					}
				break;
				case 1409551413:
					for (int i = 0, iMax = VariableDataBoolshowCursorItems.Count; i < iMax; i++) {
						if (VariableDataBoolshowCursorItems[i].uin == item.itemNumber) {
							Screen.showCursor = VariableDataBoolshowCursorItems[i].showCursor;
							break;
						}
					}
				break;
				case 87295069:
					for (int i = 0, iMax = VariableDataIntsleepTimeoutItems.Count; i < iMax; i++) {
						if (VariableDataIntsleepTimeoutItems[i].uin == item.itemNumber) {
							Screen.sleepTimeout = VariableDataIntsleepTimeoutItems[i].sleepTimeout;
							break;
						}
					}
				break;
				}			
			}
		}
	}
}
