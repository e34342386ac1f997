using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Panel that opens and closes through animator triggers and can hand over to another panel through
/// its transitions.
/// </summary>
public class FadePanelUI : EntityGameObject
{
	[Serializable]
	public struct Transition
	{
		[SerializeField] bool fadeClose;
		[SerializeField] ButtonUI button;
		[SerializeField] FadePanelUI target;

		FadePanelUI owner;
		OnClick close;

		/// <summary>
		/// Must run before Close is called, or owner is null. The handler is made once here, so
		/// Unbind removes the same one that Bind added.
		/// </summary>
		public void Initialize(FadePanelUI owner)
		{
			this.owner = owner;
			close = Close;
		}

		public void Bind()
		{
			button.onClick += close;
		}

		public void Unbind()
		{
			button.onClick -= close;
		}

		public void Close()
		{
			// fadeClose only fires the Close trigger; the panel stays active until something calls
			// CloseInternal.
			if (fadeClose) owner.Close();
			else owner.CloseInternal();

			if (null == target) return;
			target.SetActive(true);
		}
	}

	public delegate void Callback();
	public Callback onOpen;
	public Callback onClose;

	[Header("Fade Panel")]
	[SerializeField, FormerlySerializedAs("_fade")] protected Animator _anim;
	[SerializeField] protected Transition[] transition = new Transition[] { };

	/// <summary>
	/// Transition is a struct, so elements are changed through the array index; a foreach copy
	/// would leave the stored owner unset.
	/// </summary>
	protected void InitializeTransitions()
	{
		for (int i = 0; i < transition.Length; i++)
		{
			transition[i].Initialize(this);
		}
	}

	protected void BindTransitions()
	{
		for (int i = 0; i < transition.Length; i++)
		{
			transition[i].Bind();
		}
	}

	protected void UnbindTransitions()
	{
		for (int i = 0; i < transition.Length; i++)
		{
			transition[i].Unbind();
		}
	}

	public void Open()
	{
		// An inactive panel is not opened and onOpen is not raised, so call it from OnEnable, where
		// the object is active.
		if (!activeInHierarchy) return;
		_anim.SetTrigger("Open");
		if (onOpen != null) onOpen();
	}

	public void Close()
	{
		// A panel that is already inactive is not closed again and onClose is not raised.
		if (!activeInHierarchy) return;
		_anim.SetTrigger("Close");
		if (onClose != null) onClose();
	}

	public void CloseInternal()
	{
		SetActive(false);
	}
}
