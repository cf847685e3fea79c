/*
 * Declares ChatPackage as a TableCmdPackage that adds no members of its own.
 */
namespace DDZ.UI {
    public class ChatPackage : TableCmdPackage {

    }
}
