// Namespace only imported by DespesasAReembolsarViewModel; nothing in it is used.
namespace DataTransfer.Filter { }
