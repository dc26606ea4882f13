/*
 * Coroutines that respond to touches on scene objects, each wrapped in an enter/exit logging scope
 * with a log call before every step. One handler marks a touched quote text as found. It blackens
 * the text, finds the text's position in the quote list, and activates the achievement at the same
 * position in the achievement list. It then locks the text and adds to the found count. Another
 * handler runs START2 to completion, and the rest play a random item from noti.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.Core.Behaviours.LogicClasses;
using Varwin.Core.Logic;
using Varwin.Data;
using Varwin.Data.ServerData;
using Varwin.ECS.Components.UnityComponents;
using Varwin.ECS.Systems;
using Varwin.ECS.Systems.UnityECSSystems;
using Varwin.PUN;
using Varwin.UI;
using Varwin.Public;
using Varwin.WWW;
namespace Varwin
{
	public partial class LogicOfScene122 : SceneLogic
	{
		IEnumerator OnObjectTouchedHandler2(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("0?bFTu)PHBSaL)F/^k?=");
			logger.Log("Y2OzVThdN[B[n_AxT^On");
			Collection.Get(1976).Play();
			logger.Log("5X!AtDHOKF55Jj)A?+,c");
			((dynamic)sender).TextColor = new Color(0f, 0f, 0f, 1f);
			logger.Log("PRajnlUtyzf6a]l5KvHX");
			schyotchik_dlya_poiska_tsitati.Value = 0;
			logger.Log("2fGCQ3/74YZICeFjJ0lo");
			naidennii_tekst.Value = VList.GetItemIndexOf(Tekst_s_tsitatami.Value, sender);
			logger.Log("lC~C=F:ac]lVgp6*lyju");
			// The counter starts at 0 and is raised before each comparison, so the first
			// achievement is paired with position 1. If naidennii_tekst is 3, the third
			// achievement is activated.
			foreach (var Dostizhenie in Dostizheniya_s_tsitatami.Value)
			{
				logger.Log("#cB00o%gZc5#A(dVq%74");
				schyotchik_dlya_poiska_tsitati.Value = VMath.Sum(schyotchik_dlya_poiska_tsitati.Value, 1);
				logger.Log("0Ed6)t|x1x/A@2%R`K1M");
				if (VCompare.NotEmpty(VCompare.Equals(schyotchik_dlya_poiska_tsitati.Value, naidennii_tekst.Value)))
				{
					logger.Log("i/$T@SN]W]h0L0eJivD3");
					// Making the text unusable and untouchable stops later touches from matching
					// and counting it again.
					sender.GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;
					logger.Log("IFZZ/}fPnN!f)DYudwCa");
					sender.GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;
					logger.Log("U]%G@(Ue5xr%gT4jqDaB");
					Podschyot_naidennikh_tsitat.Value = VMath.Sum(Podschyot_naidennikh_tsitat.Value, 1);
					logger.Log("_p-~}s|`nnXEMzL1JfUV");
					Dostizhenie.Activate();
					logger.Log("uu=8Ii5?%$w5Via-Z~_^");
					// Only the first match is handled. If no position matches, nothing is
					// activated or counted and the text stays touchable.
					break;
				}
			}
			BlocklyLogger.ExitScope(logger);
			yield break;
		}

		IEnumerator OnObjectTouchedHandler3(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("TVNXYwcM{;)KUv_EE)kw");
			logger.Log("q6U6ev%1,LKRYZKuU:v7");
			// The logging scope closes only after START2 has finished, because the handler yields
			// on it.
			yield return StartCoroutine(START2());
			BlocklyLogger.ExitScope(logger);
		}

		IEnumerator OnObjectTouchedHandler4(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("VB.}QkG#Lq3AWc79e!B}");
			logger.Log("X*?c*l{FZPlkw:)o6v.(");
			// A random item is chosen from noti on every touch. Handlers 5 to 7 repeat this.
			VList.GetRandomItem(noti.Value, false).Play();
			BlocklyLogger.ExitScope(logger);
			yield break;
		}

		IEnumerator OnObjectTouchedHandler5(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("g4pNPlq@rdHK,icj/PL+");
			logger.Log("T`|V3-j%8WguUIn2c#iQ");
			VList.GetRandomItem(noti.Value, false).Play();
			BlocklyLogger.ExitScope(logger);
			yield break;
		}

		IEnumerator OnObjectTouchedHandler6(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope(",`Ib%(8*0/@t}B:l8w7m");
			logger.Log("8[UqExj`0_kyHL$.cZ*x");
			VList.GetRandomItem(noti.Value, false).Play();
			BlocklyLogger.ExitScope(logger);
			yield break;
		}

		IEnumerator OnObjectTouchedHandler7(Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("cj),!K]`V.+sV}As%7IF");
			logger.Log(".[hJ}44v9%EA-k5uxl:p");
			VList.GetRandomItem(noti.Value, false).Play();
			BlocklyLogger.ExitScope(logger);
			yield break;
		}
	}
}
