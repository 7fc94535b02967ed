// Namespace of the framework's document builders (the debit-note PDF joins it with its screen); only imported here.
namespace GRBase.facilities { }
