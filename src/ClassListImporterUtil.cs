/// <summary>
/// Holds one static read-only keyword string that other classes can read.
/// </summary>
internal class ClassListImporterUtil {
	public	static	readonly	string KEY_WORD = "クラスリスト";
}
