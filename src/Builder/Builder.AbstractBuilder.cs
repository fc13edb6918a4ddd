using System.Text;

namespace beldato.dingo.builder {
	/// <summary>
	/// AbstractBuilder keeps the one tab depth that all the builders indent with.
	/// </summary>
	public abstract class AbstractBuilder {

		internal static int TABS = 0;

		public static void WriteTabs(StringBuilder builder) {
			builder.Append('\t', TABS);
		}

		public static void PushTab() {
			TABS++;
		}

		public static void PopTab() {
			TABS--;
		}

		public int GetBaseTabCount() {
			return TABS;
		}
	}
}
