/*
 * Lists the ways to group class entries: not at all, by namespace, by flattened namespace, or by
 * add-component menu.
 */
using LanroTra.Utility.TypeReferences.Example;

namespace LanroTra.Utility.TypeReferences {
	public enum ClassGrouping {
		None,
		ByNamespace,
		ByNamespaceFlat,
		ByAddComponentMenu
	}
}
