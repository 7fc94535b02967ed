// Namespace only imported by the service-sheet item editor; nothing in it is used.
namespace Domain.entity.extension { }
