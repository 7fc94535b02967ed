// The proxies (list rows) of the server; nothing here is used by the contracts yet.
namespace DataTransfer.Proxy { }
