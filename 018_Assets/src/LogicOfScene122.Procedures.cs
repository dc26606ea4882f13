/*
 * Coroutines for a scene's logic: one plays a maze sound when a given object enters, one runs a
 * start sequence, and one swaps reflection pictures. The use handlers at the end are entry points
 * that start these coroutines or other ones, and wait for them to finish. Routines share state
 * only through scene variables such as START, Zvuki_labirinta, noti and kartinki_refleksiya, read
 * or written through their Value property. Each non-trivial routine opens a logger scope, logs
 * before each action and closes the scope before its last yield.
 */
using System.Collections.Generic;
using UnityEngine;
using Varwin.Core.Behaviours;
using Varwin.Data;
using Varwin.Data.ServerData;
using Varwin.PlatformAdapter;
using Varwin.Public;

namespace Varwin 
{
    public partial class LogicOfScene122 : SceneLogic
    {

		// Methods

		private System.Collections.IEnumerator Zvuki_v_labirinte(dynamic Voshedshii_obekt)
		{
			// The scope string only names this routine in the log. ExitScope must run before the
			// final yield so scopes stay paired.
			IBlocklyLogger logger = BlocklyLogger.EnterScope(";NO{{{a+f,F)(,4mv3T_");
			logger.Log("quN?c-q]Te7{(gA9h9ei");
			// The body runs only when VCompare.NotEmpty accepts the result of comparing
			// Voshedshii_obekt with Collection.Get(522). Any other object falls through to closing
			// the scope, with no sound change.
			if (VCompare.NotEmpty(VCompare.Equals(Voshedshii_obekt, Collection.Get(522))))
			{
				logger.Log("XKLv1K|ZB;iFDrOaR]KU");
				// The audio object looked up by its type-name key is stopped first, and only then
				// is a random clip from Zvuki_labirinta started.
				Collection.Get("Varwin.Types.VarwinAudio_5224d1b14af24efa86f01b8fcc1065c3.VarwinAudioWrapper").Stop();
				logger.Log("Zje2-Wt6+GV|I_E%M/LC");
				// GetRandomItem picks one element of the Zvuki_labirinta list on each call, so
				// repeated entries can play different clips.
				VList.GetRandomItem(Zvuki_labirinta.Value, false).Play();
			}
			BlocklyLogger.ExitScope(logger);
				
			yield return null;
		}
		private System.Collections.IEnumerator START2()
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("#;}HJzk3c|G:D(Q5cw:8");
			logger.Log("krC:{7lN)B;{4i:Z8.}d");
			// START is set to true right after object 1786 is deactivated and before the scale
			// animation begins. Other logic that reads START therefore already sees it as true
			// during the animation.
			Collection.Get(1786).Deactivate();
			logger.Log("r_FgQGqleZ0jJau,;(j@");
			START.Value = true;
			logger.Log("blX`C{$I.(#%DpMgBcmx");
			// Because the nested coroutine is yielded, the routine waits here until
			// ScaleUpToForTime finishes scaling object 1053 to (1,1,1) with a time argument of 3.
			yield return StartCoroutine(Collection.Get(1053).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.ScaleBehaviour>().ScaleUpToForTime(DynamicCast.ConvertToVector3(1, 1, 1), 3));
			logger.Log("`GroDHQGqebeBb-#4I[F");
			// Object 1053 is deactivated and object 1907 is stopped only after the scaling has
			// completed.
			Collection.Get(1053).Deactivate();
			logger.Log("uzEbh2k))gjvQusROsqO");
			Collection.Get(1907).Stop();
			BlocklyLogger.ExitScope(logger);
				
			yield return null;
		}
		private System.Collections.IEnumerator Refleksiya(dynamic Kartinka_vibor)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("|cMuL).q(/W_IF~eY8J0");
			logger.Log("PBd{i=/rfl9.7|%[jLxt");
			// Use and touch are both unrestricted on the kartinki_refleksiya object before it is
			// deactivated. After that, the picture passed in as Kartinka_vibor is activated in its
			// place.
			kartinki_refleksiya.Value.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().UsingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Using.WithoutRestrictions;
			logger.Log(".q9?Klwh8PB_x{~RPza6");
			kartinki_refleksiya.Value.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().TouchingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Touching.True;
			logger.Log("bNi((XzdG65fydy;NUcD");
			kartinki_refleksiya.Value.Deactivate();
			logger.Log("8.7yln*LgA]?NQwK^?11");
			Kartinka_vibor.Activate();
			BlocklyLogger.ExitScope(logger);
				
			yield return null;
		}
		
		// Event handlers
		private System.Collections.IEnumerator OnValueChanged__Zvuki_labirinta(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Tsitati(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Spisok_vikhodov(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__obekti_v_labirinte(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__kartinki_refleksiya(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__zoni_zvukov_labirinta(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__START(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Tekst_s_tsitatami(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__nomer_tsitati(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Spisok_vikhodov_KARTA(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__noti(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__sluchainaya_tsitata(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__schyotchik_dlya_poiska_tsitati(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Tochka_vikhoda_KARTA(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Taimer(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__vibor_vikhoda(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Kopiya_tsitat(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Dostizheniya_s_tsitatami(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__naidennii_tekst(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Tochka_vikhoda(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__FINISh(object oldValue, object newValue)
		{
			yield return true;
		}
		private System.Collections.IEnumerator OnValueChanged__Podschyot_naidennikh_tsitat(object oldValue, object newValue)
		{
			yield return true;
		}


		private System.Collections.IEnumerator OnObjectUsedHandler1(object hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("vvj~Pj7ifzdIWaTE9J+B");
			logger.Log("/QO$dZfg{fyeece,{nMl");
			// The logger scope stays open until dver has fully run, because its coroutine is
			// yielded.
			yield return StartCoroutine(dver());
			BlocklyLogger.ExitScope(logger);
		}
		
		
		private System.Collections.IEnumerator OnObjectUsedHandler2(object hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("x]yth:-[aU2+[WX2Rsb@");
			logger.Log("DwgS#,G3b3CS..j7G%kP");
			// Using this object runs the whole START2 sequence, including the wait for the scale
			// animation.
			yield return StartCoroutine(START2());
			BlocklyLogger.ExitScope(logger);
		}
		
		
		private System.Collections.IEnumerator OnObjectUsedHandler3(object hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("0Lor=![VLf2cyJNR5Zhm");
			logger.Log("p+Y+Cu4(9ntXgPPQ79wT");
			// Plays a random clip from the noti list on each use. Nothing stops the previous clip
			// first, unlike the maze-sound routine.
			VList.GetRandomItem(noti.Value, false).Play();
			BlocklyLogger.ExitScope(logger);
				
			// yield break ends the coroutine at once, without the extra null frame that the
			// procedures above yield.
			yield break;
		}
	}
}
