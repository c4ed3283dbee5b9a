/*
 * Declares an empty public class in the System.Windows.Forms namespace, with no members.
 */
namespace System.Windows.Forms
{
    public class FormsFake
    {
    }
}
