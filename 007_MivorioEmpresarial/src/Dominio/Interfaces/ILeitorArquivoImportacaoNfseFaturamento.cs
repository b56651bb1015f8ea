/*
 * Has the same signature as ILeitorArquivoImportacaoNfse, but its ArquivoImportacaoNfse is a
 * different type, from the ImportacaoNfseFaturamento namespace.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento;

namespace Mivorio.Empresarial.Dominio.Interfaces
{
    public interface ILeitorArquivoImportacaoNfseFaturamento
    {
        IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout);
    }
}
