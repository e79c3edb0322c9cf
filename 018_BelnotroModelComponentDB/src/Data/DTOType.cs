/*
 * Lists the kinds of data-transfer objects the component database handles.
 */
namespace Belnotro.ModelComponentDB.Data {
	#region enums
	internal enum DTOType {
		Model,
		Component,
		ModelCategory,
		ComponentCategory,
		Resource,
		DatabaseInformation,
		License,
		ResourceType,
		Effect,
		EffectCategory
	}
	#endregion
}
