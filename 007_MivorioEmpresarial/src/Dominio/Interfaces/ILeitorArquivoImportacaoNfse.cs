/*
 * Declares one operation that returns ArquivoImportacaoNfse entries for a file name and a layout
 * code.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada;

namespace Mivorio.Empresarial.Dominio.Interfaces
{
    public interface ILeitorArquivoImportacaoNfse
    {
        IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout);
    }
}
