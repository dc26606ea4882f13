/*
 * Ten coroutine handlers, numbered 4 to 13, share one identical body. Each opens a Blockly logger
 * scope, logs an entry, picks an item from the list in this.noti.Value through VList.GetRandomItem
 * and calls Play on it, then closes the scope. None of them waits on anything, so each finishes
 * within a single step of its enumerator.
 */
using UnityEngine;
using System.Collections;
using Varwin;
using Varwin.Models.Data;
using Varwin.PUN;
using Varwin.WWW;
using Varwin.Data.ServerData;
using Varwin.ErrorLogger;
using System.Collections.Generic;
using System.Dynamic;


namespace Varwin
{
	public partial class LogicOfScene122 : SceneLogic
	{
		/// <summary>
		/// Because this is an iterator, no part of the body runs at the call. It all runs on the
		/// first MoveNext, which then returns false. The hand and sender arguments are not read.
		/// </summary>
		private IEnumerator OnObjectUsedHandler4(dynamic hand, Wrapper sender)
		{
			// EnterScope returns the logger that ExitScope later receives, so the two calls
			// bracket the Play call.
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			// The pick is made anew on each invocation rather than cached.
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        // yield break ends the sequence without yielding a value.
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler5(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler6(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler7(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler8(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler9(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler10(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler11(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		private IEnumerator OnObjectUsedHandler12(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
		/// <summary>
		/// This handler has the same body as handler 4, so a change to the logging or the played
		/// list must be repeated in all ten handlers to keep them alike.
		/// </summary>
		private IEnumerator OnObjectUsedHandler13(dynamic hand, Wrapper sender)
		{
			IBlocklyLogger logger = BlocklyLogger.EnterScope("");
			logger.Log("");
			VList.GetRandomItem(this.noti.Value, false).Play();
          BlocklyLogger.ExitScope(logger);
        yield break;
        					}
	}
}
