// Stand-in for the domain namespace of the GRNFSe library (the municipal NFS-e web services, which cannot be had
// here). The code imports GRNFSe.Dominio.NotaFiscal but uses nothing from it: the namespace only has to exist.
namespace GRNFSe.Dominio.NotaFiscal {
}
