// Namespace only imported by DespesasAReembolsarView; nothing in it is used.
namespace GRBase.sutil { }
