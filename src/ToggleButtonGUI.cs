/*
 * Turns a Button into an on/off toggle that shows onImage or offImage. A click flips IsOn, updates
 * the sprite, and then calls each listener with the new value. Setting IsOn from code only updates
 * the sprite and calls no listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class ToggleButtonGUI : MonoBehaviour
{
    [SerializeField]
    private Sprite onImage;

    [SerializeField]
    private Sprite offImage;

    [SerializeField]
    private bool isOn;
    
    private List<Action<bool>> listeners;

	public Sprite OnImage
	{
		get
		{
			return onImage;
		}
		set
		{
			onImage = value;
			// The displayed sprite changes only when the on sprite is the one currently showing.
			if( isOn )
			{
				Button.image.sprite = onImage;
			}
		}
	}

	public Sprite OffImage
	{
		get
		{
			return offImage;
		}
		set
		{
			offImage = value;
			if( !isOn )
			{
				Button.image.sprite = offImage;
			}
		}
	}

    public bool IsOn
    {
        get
        {
            return isOn;
        }
        set
        {
            isOn = value;
            ChangeImage();
        }
    }
    
	private Button button;
	public Button Button
	{
		get
		{
			if( button == null )
			{
				button = GetComponent<Button>();
			}

			return button;
		}
	}

	void Awake()
	{
		// Created here, so AddListener needs Awake to have run first.
		listeners = new List<Action<bool>>();
	}

	private void OnEnable()
	{
		// Reapplies the sprite for the serialized value each time the object is enabled.
		IsOn = IsOn;
	}

	// Use this for initialization
	void Start ()
	{
		Button.onClick.AddListener(OnButtonClicked);
	}
    
    public void AddListener(Action<bool> action)
    {
        if(action != null)
        {
            listeners.Add(action);
        }
    }

    public void RemoveListener(Action<bool> action)
    {
        if(action != null)
        {
            listeners.Remove(action);
        }
    }
    
    private void OnButtonClicked()
    {
        IsOn = !IsOn;
        foreach(var listener in listeners)
        {
            listener( IsOn );
        }
    }

    protected void ChangeImage()
    {
        Button.image.sprite = IsOn ? OnImage : OffImage;
    }

}
