// The add-in's own beans; the task pane imports the namespace but uses none of them.
namespace CyvaLia.bean
{
}
