/*
 * Opens a QiPao dynamic effect under the injected Parent. Once the effect plays, it writes Content
 * into the first Text found in the effect's view.
 */
using System;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.UI
{
	public class QiPaoCommand : Context.UI.UIBaseCommand
	{
		[Inject]
		public Transform Parent { get; set; }

		[Inject]
		public string Content { get; set; }

		public override void Execute()
		{
			UIDynamicEffectData data = ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.QiPao, Parent);
			data.Play(
				viewGameObject =>
					{
						// If the view or its Text is missing, it returns without setting any text.
						if (null == viewGameObject)
						{
							return;
						}
						Text content = viewGameObject.GetComponentInChildren<Text>();
						if (null == content)
						{
							return;
						}
						content.text = Content;
					});			
		}
	}
}
