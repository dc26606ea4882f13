/*
 * Coroutine that gives each quote text object a randomly picked quote, records those picks in
 * order in a copy list, then writes the copies onto the achievement objects by position and
 * deactivates them. The achievement loop reads the copy list, so the first loop must run before
 * it.
 */
namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        private System.Collections.IEnumerator SetText()
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("4{@wL1[c#2G6`Y({vwIM");
            logger.Log("$a.h^cFxcV/Y:P7!+5#G");
 logger.Log("!6bj!CyA7/hUfF]~Tbh["); foreach (dynamic quoteText in Tekst_s_tsitatami.Value)
            {
                logger.Log("Bx6-R3B!}^^8^jI$;63o"); nomer_tsitati.Value = VMath.Sum(nomer_tsitati.Value, 1);
                // The pick is 1-based; the next lines subtract one to index the list.
                logger.Log(")MPa[oC*2I32:H.f5:9g"); sluchainaya_tsitata.Value = VMath.RandomInt(1, Tsitati.Value.Count);
                logger.Log("hvyoYKp37BZI=mdez4OX"); quoteText.SetTextBlockly(VString.ConvertToString(VList.GetItem(Tsitati.Value, sluchainaya_tsitata.Value - 1, false)));
                // Writing at index Count puts the picked quote after the current last entry.
                logger.Log("H$Id1,{K]2E[8S`a{rE5"); VList.SetItem(Kopiya_tsitat.Value, Kopiya_tsitat.Value.Count, VString.ConvertToString(VList.GetItem(Tsitati.Value, sluchainaya_tsitata.Value - 1, true)), true);
            }
            // Resetting the counter makes the first achievement read copy entry 0, the second
            // entry 1, and so on.
            logger.Log("lr|`-E}}*bt#16S8IXVs"); nomer_tsitati.Value = 0;
            logger.Log("(Lq;dLlx/_WL;AWtxNYt"); foreach (dynamic achievement in Dostizheniya_s_tsitatami.Value)
            {
                logger.Log("+8H+[L`P1dEoj(2RpXrO"); nomer_tsitati.Value = VMath.Sum(nomer_tsitati.Value, 1);
                logger.Log("V*x$w!?i]6#i9(]hDbAs"); achievement.SetTextBlockly(VString.ConvertToString(VList.GetItem(Kopiya_tsitat.Value, nomer_tsitati.Value - 1, false)));
            }
            // This runs only after every achievement has received its text.
            logger.Log("~=c;B0~yCe5~ma0nRus0"); foreach (dynamic achievementToHide in Dostizheniya_s_tsitatami.Value)
            {
                logger.Log("(2,e;N%%|_+a/*By+I_`"); achievementToHide.Deactivate();
            }
            BlocklyLogger.ExitScope(logger);
            // All work happens before this single yield.
            yield return null;
        }
    }
}
