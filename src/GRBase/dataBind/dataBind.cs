// Namespace only imported by the list view models; nothing in it is used.
namespace GRBase.dataBind { }
