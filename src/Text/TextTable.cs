// Stands in for the program's hidden text table: entries that the CBC protocol or a data
// format fixes hold that value; every other entry returns its own key.
namespace Text
{
    /// <summary>
    /// Every method takes no argument and returns a string literal, and the class holds no state,
    /// so calls may come from any thread and in any order.
    /// </summary>
    public static class TextTable
    {
        public static string GetText000() { return "TEXT000"; }
        public static string GetText005() { return "TEXT005"; }
        public static string GetText006() { return "TEXT006"; }
        public static string GetText007() { return "TEXT007"; }
        /// <summary>
        /// The configuration file's name: Controller.lerArquivoConfiguracao reads it from the
        /// working folder, and the test helper writes its address line and nozzle lines under this
        /// name.
        /// </summary>
        public static string GetText008() { return "TEXT008"; }
        public static string GetText009() { return "TEXT009"; }
        public static string GetText010() { return "TEXT010"; }
        public static string GetText011() { return ""; }
        public static string GetText012() { return "TEXT012"; }
        public static string GetText013() { return "TEXT013"; }
        public static string GetText014() { return "TEXT014"; }
        public static string GetText015() { return "TEXT015"; }
        public static string GetText016() { return "TEXT016"; }
        public static string GetText017() { return "TEXT017"; }
        public static string GetText018() { return "TEXT018"; }
        public static string GetText019() { return "\r\n"; }
        public static string GetText020() { return "TEXT020"; }
        public static string GetText021() { return "TEXT021"; }
        public static string GetText022() { return " "; }
        public static string GetText023() { return "?LF"; }
        public static string GetText024() { return "(0)"; }
        public static string GetText025() { return "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF"; }
        public static string GetText026() { return "2"; }
        public static string GetText027() { return "TEXT027"; }
        public static string GetText028() { return "TEXT028"; }
        public static string GetText029() { return "="; }
        public static string GetText030() { return "("; }
        public static string GetText031() { return ")"; }
        public static string GetText032() { return "00"; }
        public static string GetText033() { return "/"; }
        public static string GetText034() { return ":"; }
        public static string GetText035() { return ":00"; }
        public static string GetText036() { return "0000000000000000"; }
        public static string GetText037() { return "TEXT037"; }
        public static string GetText038() { return "TEXT038"; }
        /// <summary>
        /// GetText026, 039 to 044 and 052 to 060 together return each hex digit 0 to F exactly
        /// once; 045 to 051 and 061 to 075 put one of those digits and " - " before a label.
        /// </summary>
        public static string GetText039() { return "0"; }
        public static string GetText040() { return "1"; }
        public static string GetText041() { return "4"; }
        public static string GetText042() { return "6"; }
        public static string GetText043() { return "8"; }
        public static string GetText044() { return "A"; }
        public static string GetText045() { return "0 - TEXT045/"; }
        public static string GetText046() { return "1 - TEXT046/"; }
        public static string GetText047() { return "2 - TEXT047/"; }
        public static string GetText048() { return "4 - TEXT048/"; }
        public static string GetText049() { return "6 - TEXT049/"; }
        public static string GetText050() { return "8 - TEXT050/"; }
        public static string GetText051() { return "A - TEXT051/"; }
        public static string GetText052() { return "3"; }
        public static string GetText053() { return "5"; }
        public static string GetText054() { return "7"; }
        public static string GetText055() { return "9"; }
        public static string GetText056() { return "B"; }
        public static string GetText057() { return "C"; }
        public static string GetText058() { return "D"; }
        public static string GetText059() { return "E"; }
        public static string GetText060() { return "F"; }
        public static string GetText061() { return "1 - TEXT061"; }
        public static string GetText062() { return "2 - TEXT062"; }
        public static string GetText063() { return "3 - TEXT063"; }
        public static string GetText064() { return "4 - TEXT064"; }
        public static string GetText065() { return "5 - TEXT065"; }
        public static string GetText066() { return "6 - TEXT066"; }
        public static string GetText067() { return "7 - TEXT067"; }
        public static string GetText068() { return "8 - TEXT068"; }
        public static string GetText069() { return "9 - TEXT069"; }
        public static string GetText070() { return "A - TEXT070"; }
        public static string GetText071() { return "B - TEXT071"; }
        public static string GetText072() { return "C - TEXT072"; }
        public static string GetText073() { return "D - TEXT073"; }
        public static string GetText074() { return "E - TEXT074"; }
        public static string GetText075() { return "F - TEXT075"; }
        public static string GetText076() { return "TEXT076"; }
        public static string GetText077() { return "TEXT077"; }
        public static string GetText078() { return "TEXT078"; }
        public static string GetText079() { return "TEXT079"; }
        public static string GetText080() { return "TEXT080"; }
        public static string GetText081() { return "TEXT081"; }
        public static string GetText082() { return "TEXT082"; }
        public static string GetText083() { return "TEXT083"; }
        public static string GetText084() { return "TEXT084"; }
        public static string GetText085() { return "TEXT085"; }
        public static string GetText086() { return "TEXT086"; }
        public static string GetText087() { return "TEXT087"; }
        public static string GetText088() { return "TEXT088"; }
        public static string GetText089() { return "TEXT089"; }
        public static string GetText090() { return "TEXT090"; }
        public static string GetText091() { return "TEXT091"; }
        public static string GetText092() { return "27"; }
        public static string GetText093() { return "07"; }
        public static string GetText094() { return "2D"; }
        public static string GetText095() { return "TEXT095"; }
        public static string GetText096() { return "TEXT096"; }
        /// <summary>
        /// Prefix of the record and delete commands, both 37 characters: "?F", two control
        /// characters, then "G" with card and shift times to record, or "A" with card, "00",
        /// position and eight zeros to delete.
        /// </summary>
        public static string GetText097() { return "?F"; }
        public static string GetText098() { return "G"; }
        public static string GetText099() { return "TEXT099"; }
        /// <summary>
        /// With string.Format this gives uppercase hex without padding: 255 gives "FF" and 10 gives
        /// "A", whereas the frame checksum uses "X2" and gives "0A".
        /// </summary>
        public static string GetText100() { return "{0:X}"; }
        public static string GetText101() { return "TEXT101"; }
        public static string GetText102() { return "2E"; }
        public static string GetText103() { return "2F"; }
        public static string GetText104() { return "24"; }
        public static string GetText105() { return "TEXT105"; }
        public static string GetText106() { return "TEXT106"; }
        public static string GetText107() { return "00000000"; }
        public static string GetText108() { return "TEXT108"; }
        public static string GetText109() { return "TEXT109"; }
        public static string GetText110() { return "TEXT110"; }
        public static string GetText111() { return "TEXT111"; }
        public static string GetText112() { return "TEXT112"; }
        public static string GetText113() { return "TEXT113"; }
        public static string GetText114() { return "TEXT114"; }
        public static string GetText115() { return "TEXT115"; }
        public static string GetText116() { return "TEXT116"; }
        public static string GetText117() { return "TEXT117"; }
        public static string GetText118() { return "TEXT118"; }
        public static string GetText119() { return "TEXT119"; }
        public static string GetText120() { return "TEXT120"; }
        public static string GetText121() { return "TEXT121"; }
        public static string GetText122() { return "TEXT122"; }
        public static string GetText123() { return "TEXT123"; }
        public static string GetText124() { return "TEXT124"; }
        public static string GetText125() { return "TEXT125"; }
        public static string GetText126() { return "TEXT126"; }
        public static string GetText127() { return "TEXT127"; }
        public static string GetText128() { return "TEXT128"; }
        public static string GetText129() { return "TEXT129"; }
        public static string GetText130() { return "TEXT130"; }
        public static string GetText131() { return "TEXT131"; }
        public static string GetText132() { return "TEXT132"; }
        public static string GetText133() { return "TEXT133"; }
        public static string GetText134() { return "TEXT134"; }
        public static string GetText135() { return "TEXT135"; }
        public static string GetText136() { return "TEXT136"; }
        public static string GetText137() { return "TEXT137"; }
        public static string GetText138() { return "TEXT138"; }
        public static string GetText139() { return "TEXT139"; }
        public static string GetText140() { return "TEXT140"; }
        public static string GetText141() { return "TEXT141"; }
        public static string GetText142() { return "TEXT142"; }
        public static string GetText143() { return "TEXT143"; }
        public static string GetText144() { return "TEXT144"; }
        public static string GetText145() { return "TEXT145"; }
        public static string GetText146() { return "TEXT146"; }
        public static string GetText147() { return "TEXT147"; }
        public static string GetText148() { return "TEXT148"; }
        public static string GetText149() { return "TEXT149"; }
        public static string GetText150() { return "TEXT150"; }
        public static string GetText151() { return "TEXT151"; }
        public static string GetText152() { return "TEXT152"; }
        public static string GetText153() { return "TEXT153"; }
        public static string GetText154() { return "TEXT154"; }
        public static string GetText155() { return "TEXT155"; }
        public static string GetText156() { return "(?V95)"; }
        public static string GetText157() { return "(?A80)"; }
        public static string GetText158() { return "(?I88)"; }
    }
}
