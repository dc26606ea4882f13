/*
 * Three polling coroutines for this scene's logic, each looping forever and yielding once per
 * frame. One loads another scene as soon as object 1630 is used or touched. The other two act
 * while object 1300 is active: one teleports 1527 and turns 1906 toward 522, and the other moves
 * 1717 to a point above 522. None of them reads its int parameter.
 */
#pragma warning disable 1591
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using System.Collections.Generic;
using System.Collections;

namespace Varwin
{
	public partial class LogicOfScene122 : SceneLogic
	{
		
		
		
		private IEnumerator START_0(int PIck_number)
        {
            var logger = BlocklyLogger.EnterScope("x|@w=q}f](Nr1bsE]Q6O");
            logger.Log("h=Txh1O[uc_PYQ66;4bi");
            while (true)
            {
                logger.Log("Zoz?NYj]NV4MqCy~^%AU");
                // True when either IsUsing or IsTouching is non-empty; the outer NotEmpty then
                // tests the combined boolean.
                if (VCompare.NotEmpty(VCompare.NotEmpty(Collection.Get(1630).GetBehaviour<InteractionBehaviour>().IsUsing()) || VCompare.NotEmpty(Collection.Get(1630).GetBehaviour<InteractionBehaviour>().IsTouching())))
                {
                    logger.Log("N!MHag$Xl)=YvT+KYoMp");
                    // The scene load runs one frame after the check succeeds.
                    yield return null;

                    Scene.Load("650ad58a-6baf-49d4-a511-dc3d2022a922");
                }
                yield return null;
            }
        }
		
		private IEnumerator START_6(int PIck_number2)
        {
            var logger = BlocklyLogger.EnterScope(")twRah+n9qp$NKL30mr4");
            logger.Log("z`o#7^QmwpGkmP~Hi}R9");
            while (true)
            {
                logger.Log("ImY}WlD+2p__xGN~9plZ");
                if (VCompare.NotEmpty(Collection.Get(1300).IsActive()))
                {
                    logger.Log("b2OCCFbRGO]xf:Vdm.IC");
                    // This check repeats every frame, so while 1300 stays active the teleport and
                    // rotation are reapplied each frame.
                    Collection.Get(1527).GetBehaviour<MotionBehaviour>().TeleportTo(Tochka_vikhoda_KARTA.Value);
                    logger.Log("hgHep!n2`P4Q8-}7glxH");
                    Collection.Get(1906).GetBehaviour<RotateBehaviour>().RotateToObjectAtAxis(Collection.Get(522), Varwin.Core.Behaviours.ConstructorLib.RotateBehaviour.RotationToObjectAroundAxis.AboutZ);
                }
                yield return null;
            }
        }
		
		private IEnumerator START_Update_7(int PIck_number3)
        {
            var logger = BlocklyLogger.EnterScope("f7w)HBMh-E5%Ysh%X4.k");
            logger.Log("H0y3F}6SZGM2t)*Iejwd");
            while (true)
            {
                logger.Log("%p6_)jX-UNxZG|1ur4^@");
                if (VCompare.NotEmpty(Collection.Get(1300).IsActive()))
                {
                    logger.Log("Wk=ot(-`;F~%npId%!Ln");
                    // The target takes x and z from 522's head, takes Y from 1729, then adds 2 to
                    // Y; a head at (3, _, 4) with Y 1 gives (3, 3, 4). Yielding the started
                    // coroutine pauses this loop until the move at speed 50 ends.
                    yield return StartCoroutine(Collection.Get(1717).GetBehaviour<MotionBehaviour>().MoveToCoordinatesAtSpeed(DynamicCast.ConvertToVector3(Collection.Get(522).HeadPosition.x, Collection.Get(1729).GetBehaviour<MotionBehaviour>().PositionY, Collection.Get(522).HeadPosition.z) + DynamicCast.ConvertToVector3(0, 2, 0), 50));
                }
                yield return null;
            }
        }
	}
}
