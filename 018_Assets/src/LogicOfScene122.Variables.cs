/*
 * Declares the private LogicVariable fields held by LogicOfScene122, a SceneLogic subclass; since
 * they are private members of a partial class, code in any part of LogicOfScene122 can read and
 * write them, but nothing outside the class can.
 */
namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// None of the twenty-two fields has an initializer, so each holds its type's default value
        /// until the class assigns it.
        /// </summary>
        private LogicVariable Zvuki_labirinta;
        private LogicVariable Tsitati;
        private LogicVariable Spisok_vikhodov;
        private LogicVariable obekti_v_labirinte;
        private LogicVariable kartinki_refleksiya;
        private LogicVariable zoni_zvukov_labirinta;
        private LogicVariable START;
        private LogicVariable Tekst_s_tsitatami;
        private LogicVariable nomer_tsitati;
        private LogicVariable Spisok_vikhodov_KARTA;
        private LogicVariable noti;
        private LogicVariable sluchainaya_tsitata;
        private LogicVariable schyotchik_dlya_poiska_tsitati;
        private LogicVariable Tochka_vikhoda_KARTA;
        private LogicVariable Taimer;
        private LogicVariable vibor_vikhoda;
        private LogicVariable Kopiya_tsitat;
        private LogicVariable Dostizheniya_s_tsitatami;
        private LogicVariable naidennii_tekst;
        private LogicVariable Tochka_vikhoda;
        private LogicVariable FINISh;
        private LogicVariable Podschyot_naidennikh_tsitat;
    }
}
