// Stand-in for NGUI's UIPanel: the renderer is not rebuilt, so drawing the panel prints the names
// of the active sprites.
using System.Linq;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public void Refresh()
	{
		Host.Print("panel: " + string.Join(", ", Host.All().Where(g => g.activeInHierarchy && g.GetComponent<UISprite>() != null).Select(g => g.name)));
	}
}
