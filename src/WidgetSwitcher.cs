/*
 * Shows one of two widgets by the toggle state: checked shows widget2 and unchecked shows widget1,
 * through a delegate registered on onChange.
 */
using UnityEngine;

public class WidgetSwitcher : MonoBehaviour
{
	public UIToggle toggle;
	public UIWidget widget1;
	public UIWidget widget2;
	void Start()
	{
		EventDelegate.Add(this.toggle.onChange, delegate()
		                  {
			if (this.toggle.value)
			{
				this.widget1.alpha = 0f;
				this.widget2.alpha = 1f;
			}
			else
			{
				this.widget1.alpha = 1f;
				this.widget2.alpha = 0f;
			}
		});
		this.widget2.alpha = 1f;
		widget2.alpha = 0;
	}
}
