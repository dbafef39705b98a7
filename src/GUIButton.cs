using UnityEngine;

/// <summary>
/// A screen button: shows its state's mesh in its MeshFilter and, when a tap is released over it
/// while it is not disabled, calls OnSelectedEvent of the screen at its root.
/// </summary>
public class GUIButton : MonoBehaviour
{
	public Mesh _NormalStateMesh, _HoverStateMesh, _SelectedStateMesh, _DisableStateMesh;

	private bool mbDisable;

	public void SetDisable(bool pbDisable)
	{
		mbDisable = pbDisable;
		ShowMesh(mbDisable ? _DisableStateMesh : _NormalStateMesh);
	}

	void OnMouseEnter()
	{
		if (!mbDisable)
		{ ShowMesh(_HoverStateMesh); }
	}

	void OnMouseExit()
	{
		if (!mbDisable)
		{ ShowMesh(_NormalStateMesh); }
	}

	void OnMouseDown()
	{
		if (!mbDisable)
		{ ShowMesh(_SelectedStateMesh); }
	}

	void OnMouseUp()
	{
		if (!mbDisable)
		{ ShowMesh(_NormalStateMesh); }
	}

	void OnMouseUpAsButton()
	{
		if (!mbDisable)
		{ transform.root.GetComponent<GUIItemsHandler>().OnSelectedEvent(gameObject); }
	}

	private void ShowMesh(Mesh pMesh)
	{
		GetComponent<MeshFilter>().mesh = pMesh;
	}
}
