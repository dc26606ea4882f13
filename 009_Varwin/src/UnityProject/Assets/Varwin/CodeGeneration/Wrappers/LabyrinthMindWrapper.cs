/*
 * Looks up a game object's descriptor and its LabyrinthMind component once, at construction, and
 * exposes both as readonly fields.
 */
using Varwin;
using Varwin.Data.ServerData;
using UnityEngine; 

namespace Varwin.Types.LabyrinthMind_930e729c29764b999c6c2a3491633a18
{
	public partial class LabyrinthMindWrapper: Varwin.Wrapper
	{
		public readonly Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly LabyrinthMind LabyrinthMind_0;

		public LabyrinthMindWrapper(GameObject gameObject) : base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<Varwin.Public.VarwinObjectDescriptor>();
			// Searches inactive children too; a VarwinObject that is not a LabyrinthMind makes the
			// cast throw.
			LabyrinthMind_0 = (Varwin.Types.LabyrinthMind_930e729c29764b999c6c2a3491633a18.LabyrinthMind) VarwinObjectDescriptor.GetComponentInChildren<Public.VarwinObject>(true);
		}
	}
}
