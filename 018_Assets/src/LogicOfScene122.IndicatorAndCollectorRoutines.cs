/*
 * Two endless coroutines poll scene objects once per frame. The first runs a blink cycle only
 * while object 1300 is active: it gives the light on 1533 a random colour, waits, then flashes
 * 1533 off and on. The second lets touching or using object 1664 send 522 to 1657 and hide 960,
 * while 1665 returns 522 to its start and shows 960 again.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Core.Logic;
using Varwin.Data;
using Varwin.PUN;
using Varwin.Public;
using Varwin.WWW;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;
using Object = System.Object;
//----------
namespace Varwin
{
	public partial class LogicOfScene122 : SceneLogic
	{
		/// <summary>
		/// One full cycle takes 3 + 5 × (0.3 + 0.3) = 6 seconds of real time, unaffected by
		/// Time.timeScale.
		/// </summary>
		private IEnumerator BlinkIndicatorRoutine() 
		{
			var logger = BlocklyLogger.EnterScope("bVV/gISyerv7qD2h[L{X");
			logger.Log("!E]@TeyiluI0LFV#NDH=");
				while(true)
				{
					logger.Log("D~}.UX2{)qrNJGdmcO^S");
					if(VCompare.NotEmpty(Collection.Get(1300).IsActive()))
					{
						logger.Log("w`Z^lNRR*BjNthUNf_5x");
						// Red, green and blue are drawn independently on every cycle, and alpha is
						// fixed at 1.
						Collection.Get(1533).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.LightBehaviour>().ChangeColor(VMath.RandomFloat(), VMath.RandomFloat(), VMath.RandomFloat(), 1);
						logger.Log("Xl(.}j*Z)vn5V,$;Z7@D");
						yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(3));
						logger.Log("0W`^7|vQNZ+1;uIe,SI!");
						int repeatTimes = 5;
						// Each pass turns 1533 off for 0.3 s and back on for 0.3 s, so it always
						// ends active.
						for(int count = 0; count < repeatTimes; count++)
						{
							logger.Log("Uchu8Go,E)zr|e8B6vVO");
							Collection.Get(1533).Deactivate();
							logger.Log("ar^O#YJ1F[L;KI;gSR/i");
							yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(0.3f));
							logger.Log("ST_*m!J|=J4+=i1m-Dq~");
							Collection.Get(1533).Activate();
							logger.Log("c-/eD9)]]8BxYB[:{=H2");
							yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(0.3f));
						}
					}
					// Without this yield, an inactive 1300 would spin the loop and freeze the main
					// thread.
					yield return null;
					continue;
				}
		}
		
		private IEnumerator CollectorTeleportRoutine() 
		{
			var logger = BlocklyLogger.EnterScope("}1^7(PuwaijoY:9Bst[@");
			logger.Log("C.IUS8TIk7h*lMhnEx(P");
			
			while(true)
			{
				logger.Log("Rm-Gee!o@05I8,a*501(");
				if(VCompare.NotEmpty(VCompare.NotEmpty(Collection.Get(1664).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().IsTouching()) || VCompare.NotEmpty(Collection.Get(1664).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().IsUsing())))
				{
					logger.Log("pp6D}q^Un=;C;ni4cb^u");
					Collection.Get(522).TeleportToObject(Collection.Get(1657));
					logger.Log("cYYyw+cAg+$a8Kio1mxL");
					Collection.Get(960).Deactivate();
				}
				logger.Log("7[ZA@op7Q[Afz|Uw4Zb0");
				// This check runs after 1664's, so if both are triggered in one frame, 522 ends at
				// its start and 960 ends active.
				if(VCompare.NotEmpty(VCompare.NotEmpty(Collection.Get(1665).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().IsTouching()) || VCompare.NotEmpty(Collection.Get(1665).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().IsUsing())))
				{
					logger.Log("q[yyp8syy`cm]%E+cBux");
					Collection.Get(522).TeleportToStartPosition();
					logger.Log("5)?3;19^1~mv1AaiEnQL");
					Collection.Get(960).Activate();
				}
				// While contact is held, the teleport and toggle repeat every frame.
				yield return null;
				continue;
			}
		}
	}
}
