/*
 * Gateway list view. Rows are kept by config ID; each is created once under "Content", named after
 * its ID and joined to the "Content" ToggleGroup. The selection is read back by parsing the active
 * toggle's object name as an int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class GateWayUI : UIBase
	{
		public const string RESOURCE_NAME = "GateWay";
		private Transform itemParent;
		private ToggleGroup toggleGroup;
		private Dictionary<int, GateWayItem> items = new Dictionary<int, GateWayItem>();

		public override void InitUI()
		{
			base.InitUI();
			itemParent = GetCom<Transform>("Content");
			toggleGroup = GetCom<ToggleGroup>("Content");
		}

		public void SetIPItem(IpConfig config)
		{
			GateWayItem item = null;
			// A repeated ID reuses its existing row and only refreshes the data.
			if (!items.ContainsKey(config.ID))
			{
				item = UIManager.Create<GateWayItem>();
				item.InitUI();
                item.SetParent(itemParent);
				items.Add(config.ID, item);
			}
			else
			{
				item = items[config.ID];
			}

            // The object name carries the ID.
            item.gameObject.name = config.ID.ToString();
			item.SetData(config, toggleGroup);
		}

		public void SetSelectIp(int id)
		{
			if (items.ContainsKey(id))
			{
                items[id].toggle.isOn = true;
			}
		}

		public int GetSelectIpConfigID()
		{
			// ActiveToggles yields only toggles that are on. The first is parsed, and -1 is
			// returned when none is on.
			IEnumerable<Toggle> toggles = toggleGroup.ActiveToggles();
			foreach (Toggle toggle in toggles)
			{
				if (toggle.isOn)
				{
					// Int32.Parse throws FormatException if the name is not an integer.
					return Int32.Parse(toggle.gameObject.name);
				}
			}
			return -1;
		}
	}
}
