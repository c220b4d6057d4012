/*
 * Applies a configurable series of property assignments and method calls to one
 * ParticleSystemRenderer each time the action runs. The serialized itemTable acts as the script:
 * each row says whether it is a call or an assignment, which renderer member to touch (an integer
 * key), and which stored value to use (a number matched against the uin of entries in that
 * member's list). DoAction walks the rows in order, finds the first list entry whose uin equals
 * the row's itemNumber, and writes that value or those arguments to the renderer. All state lives
 * in serialized fields, and DoAction changes nothing but the renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Action;
 
/// <summary>
/// Carries the ParticleSystemRenderer group name and derives from AccessActionBase; all behaviour
/// is in the DoAction override.
/// </summary>
[Group("ParticleSystemRenderer")]
public class ParticleSystemRendererExecutor : AccessActionBase
{
	/// <summary>
	/// One step of the sequence; rows are applied in list order, so a later row that sets the same
	/// member overrides an earlier one.
	/// </summary>
	[Serializable]
	private class ItemTable
	{
		/// <summary>
		/// Integer key compared with the case labels in DoAction; a key that matches no case of the
		/// selected branch makes the row do nothing.
		/// </summary>
		public int itemNameUin;
		/// <summary>
		/// Matched against the uin of entries in the list for this member; the first entry with an
		/// equal uin supplies the value or arguments.
		/// </summary>
		public int itemNumber;
		public bool zeroArgsCount;
		/// <summary>
		/// True routes the row to the method-call switch and false to the property-assignment
		/// switch; a key only has meaning in its own branch.
		/// </summary>
		public bool method;
		public bool opened = false;
	}

	/// <summary>
	/// Renderer that every matched row writes to; it must be assigned before DoAction reaches a row
	/// whose lookup succeeds, because each such row dereferences it.
	/// </summary>
	[SerializeField]
	ParticleSystemRenderer targetParticleSystemRenderer;

	/// <summary>
	/// Ordered rows executed by DoAction; an empty list makes DoAction do nothing.
	/// </summary>
	[SerializeField]
	private List<ItemTable> itemTable = new List<ItemTable>();	private int[] ObjectUins = {442825713, 413832057, -914754792, 1391748242, -1611891621, -2012602935, 1008568395, 1426424959, 1175251956, 2086378732, 511290007, -1759675990, -1753617328, 1401423247, };
	/// <summary>
	/// Each VariableData class pairs a hidden uin with one value for the renderer property of the
	/// same name, and each has its own list, so several values for the same property can coexist
	/// and be told apart by uin.
	/// </summary>
	[System.Serializable]
	private class VariableDataFloatcameraVelocityScale
	{
		/// <summary>
		/// Not shown in the inspector; duplicate uins are not rejected, and only the earliest entry
		/// with a given uin is ever used.
		/// </summary>
		[HideInInspector]
		public int uin;

		public float cameraVelocityScale;
	}

	[SerializeField]
	private List<VariableDataFloatcameraVelocityScale> VariableDataFloatcameraVelocityScaleItems = new List<VariableDataFloatcameraVelocityScale>();

	[System.Serializable]
	private class VariableDataBoolcastShadows
	{
		[HideInInspector]
		public int uin;

		public bool castShadows;
	}

	[SerializeField]
	private List<VariableDataBoolcastShadows> VariableDataBoolcastShadowsItems = new List<VariableDataBoolcastShadows>();

	[System.Serializable]
	private class VariableDataBoolenabled
	{
		[HideInInspector]
		public int uin;

		public bool enabled;
	}

	[SerializeField]
	private List<VariableDataBoolenabled> VariableDataBoolenabledItems = new List<VariableDataBoolenabled>();

	[System.Serializable]
	private class VariableDataFloatlengthScale
	{
		[HideInInspector]
		public int uin;

		public float lengthScale;
	}

	[SerializeField]
	private List<VariableDataFloatlengthScale> VariableDataFloatlengthScaleItems = new List<VariableDataFloatlengthScale>();

	[System.Serializable]
	private class VariableDataTransformlightProbeAnchor
	{
		[HideInInspector]
		public int uin;

		/// <summary>
		/// Whatever reference is stored here, including none, is written to the renderer's
		/// lightProbeAnchor unchanged.
		/// </summary>
		public Transform lightProbeAnchor;
	}

	[SerializeField]
	private List<VariableDataTransformlightProbeAnchor> VariableDataTransformlightProbeAnchorItems = new List<VariableDataTransformlightProbeAnchor>();

	[System.Serializable]
	private class VariableDataMaterialmaterial
	{
		[HideInInspector]
		public int uin;

		public Material material;
	}

	[SerializeField]
	private List<VariableDataMaterialmaterial> VariableDataMaterialmaterialItems = new List<VariableDataMaterialmaterial>();

	[System.Serializable]
	private class VariableDataFloatmaxParticleSize
	{
		[HideInInspector]
		public int uin;

		public float maxParticleSize;
	}

	[SerializeField]
	private List<VariableDataFloatmaxParticleSize> VariableDataFloatmaxParticleSizeItems = new List<VariableDataFloatmaxParticleSize>();

	[System.Serializable]
	private class VariableDataMeshmesh
	{
		[HideInInspector]
		public int uin;

		public Mesh mesh;
	}

	[SerializeField]
	private List<VariableDataMeshmesh> VariableDataMeshmeshItems = new List<VariableDataMeshmesh>();

	[System.Serializable]
	private class VariableDataBoolreceiveShadows
	{
		[HideInInspector]
		public int uin;

		public bool receiveShadows;
	}

	[SerializeField]
	private List<VariableDataBoolreceiveShadows> VariableDataBoolreceiveShadowsItems = new List<VariableDataBoolreceiveShadows>();

	[System.Serializable]
	private class VariableDataParticleSystemRenderModerenderMode
	{
		[HideInInspector]
		public int uin;

		public ParticleSystemRenderMode renderMode;
	}

	[SerializeField]
	private List<VariableDataParticleSystemRenderModerenderMode> VariableDataParticleSystemRenderModerenderModeItems = new List<VariableDataParticleSystemRenderModerenderMode>();

	[System.Serializable]
	private class VariableDataBooluseLightProbes
	{
		[HideInInspector]
		public int uin;

		public bool useLightProbes;
	}

	[SerializeField]
	private List<VariableDataBooluseLightProbes> VariableDataBooluseLightProbesItems = new List<VariableDataBooluseLightProbes>();

	[System.Serializable]
	private class VariableDataFloatvelocityScale
	{
		[HideInInspector]
		public int uin;

		public float velocityScale;
	}

	[SerializeField]
	private List<VariableDataFloatvelocityScale> VariableDataFloatvelocityScaleItems = new List<VariableDataFloatvelocityScale>();

	/// <summary>
	/// MethodArgument classes hold the arguments for one method call instead of a property value,
	/// and are looked up by uin the same way.
	/// </summary>
	[System.Serializable]
	private class MethodArgumentMaterialPropertyBlockproperties
	{
		[HideInInspector]
		public int uin;

		public MaterialPropertyBlock properties;
	}

	[SerializeField]
	private List<MethodArgumentMaterialPropertyBlockproperties> MethodArgumentMaterialPropertyBlockpropertiesItems = new List<MethodArgumentMaterialPropertyBlockproperties>();

	[System.Serializable]
	private class MethodArgumentIntmaterial
	{
		[HideInInspector]
		public int uin;

		public int material;
	}

	[SerializeField]
	private List<MethodArgumentIntmaterial> MethodArgumentIntmaterialItems = new List<MethodArgumentIntmaterial>();
	
	/// <summary>
	/// Runs every row once, in order, each as an independent lookup and apply; a failed lookup
	/// skips that row silently and the loop carries on.
	/// </summary>
	public override void DoAction (params object [] data) {
		// The row count is read once, so the loop relies on itemTable keeping its size while it
		// runs.
		for (int cnt = 0, j = itemTable.Count; cnt < j; cnt++) {
			ItemTable item = itemTable[cnt];

			if (item.method) {
				switch (item.itemNameUin) {
				case 1401423247:
					// Method branch: scans this key's argument list for the row's itemNumber and
					// makes the call with the first match only.
					for (int i = 0, iMax = MethodArgumentMaterialPropertyBlockpropertiesItems.Count; i < iMax; i++) {
						if (MethodArgumentMaterialPropertyBlockpropertiesItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.SetPropertyBlock(MethodArgumentMaterialPropertyBlockpropertiesItems[i].properties);
							break;
						}
					}
					break;
				// Calls Render with the stored int from the matching entry; no other argument is
				// supplied.
				case -1753617328:
					for (int i = 0, iMax = MethodArgumentIntmaterialItems.Count; i < iMax; i++) {
						if (MethodArgumentIntmaterialItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.Render(MethodArgumentIntmaterialItems[i].material);
							break;
						}
					}
					break;
				}
			} else {
				// Assignment branch: every case below has the same shape, scanning one list for
				// the row's itemNumber and assigning the found value to the renderer property of
				// the same name.
				switch (item.itemNameUin) {				
				case 442825713:
					// For example, a row with method false, key 442825713 and itemNumber 3,
					// against entries with uin 1 (0.5) and uin 3 (2.0), skips the first, assigns
					// 2.0 to cameraVelocityScale and stops searching; with no uin 3 the property
					// keeps its current value.
					for (int i = 0, iMax = VariableDataFloatcameraVelocityScaleItems.Count; i < iMax; i++) {
						if (VariableDataFloatcameraVelocityScaleItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.cameraVelocityScale = VariableDataFloatcameraVelocityScaleItems[i].cameraVelocityScale;
							break;
						}
					}
				// This break ends the case; the inner break above only leaves the search loop.
				break;
				case 1008568395:
					for (int i = 0, iMax = VariableDataBoolcastShadowsItems.Count; i < iMax; i++) {
						if (VariableDataBoolcastShadowsItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.castShadows = VariableDataBoolcastShadowsItems[i].castShadows;
							break;
						}
					}
				break;
				case 1426424959:
					for (int i = 0, iMax = VariableDataBoolenabledItems.Count; i < iMax; i++) {
						if (VariableDataBoolenabledItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.enabled = VariableDataBoolenabledItems[i].enabled;
							break;
						}
					}
				break;
				case 413832057:
					for (int i = 0, iMax = VariableDataFloatlengthScaleItems.Count; i < iMax; i++) {
						if (VariableDataFloatlengthScaleItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.lengthScale = VariableDataFloatlengthScaleItems[i].lengthScale;
							break;
						}
					}
				break;
				case -1759675990:
					for (int i = 0, iMax = VariableDataTransformlightProbeAnchorItems.Count; i < iMax; i++) {
						if (VariableDataTransformlightProbeAnchorItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.lightProbeAnchor = VariableDataTransformlightProbeAnchorItems[i].lightProbeAnchor;
							break;
						}
					}
				break;
				case 511290007:
					for (int i = 0, iMax = VariableDataMaterialmaterialItems.Count; i < iMax; i++) {
						if (VariableDataMaterialmaterialItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.material = VariableDataMaterialmaterialItems[i].material;
							break;
						}
					}
				break;
				case -914754792:
					for (int i = 0, iMax = VariableDataFloatmaxParticleSizeItems.Count; i < iMax; i++) {
						if (VariableDataFloatmaxParticleSizeItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.maxParticleSize = VariableDataFloatmaxParticleSizeItems[i].maxParticleSize;
							break;
						}
					}
				break;
				case -1611891621:
					for (int i = 0, iMax = VariableDataMeshmeshItems.Count; i < iMax; i++) {
						if (VariableDataMeshmeshItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.mesh = VariableDataMeshmeshItems[i].mesh;
							break;
						}
					}
				break;
				case 1175251956:
					for (int i = 0, iMax = VariableDataBoolreceiveShadowsItems.Count; i < iMax; i++) {
						if (VariableDataBoolreceiveShadowsItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.receiveShadows = VariableDataBoolreceiveShadowsItems[i].receiveShadows;
							break;
						}
					}
				break;
				case -2012602935:
					for (int i = 0, iMax = VariableDataParticleSystemRenderModerenderModeItems.Count; i < iMax; i++) {
						if (VariableDataParticleSystemRenderModerenderModeItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.renderMode = VariableDataParticleSystemRenderModerenderModeItems[i].renderMode;
							break;
						}
					}
				break;
				case 2086378732:
					for (int i = 0, iMax = VariableDataBooluseLightProbesItems.Count; i < iMax; i++) {
						if (VariableDataBooluseLightProbesItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.useLightProbes = VariableDataBooluseLightProbesItems[i].useLightProbes;
							break;
						}
					}
				break;
				case 1391748242:
					for (int i = 0, iMax = VariableDataFloatvelocityScaleItems.Count; i < iMax; i++) {
						if (VariableDataFloatvelocityScaleItems[i].uin == item.itemNumber) {
							targetParticleSystemRenderer.velocityScale = VariableDataFloatvelocityScaleItems[i].velocityScale;
							break;
						}
					}
				break;
				}			
			}
		}
	}
}
