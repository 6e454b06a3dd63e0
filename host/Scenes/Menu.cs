// MainMenu (build index 1). Being written.
namespace Host
{
    public static class Menu
    {
        public static void Build() { Kit.Ui("Canvas", null); }
    }
}
