/*
 * Reads ArquivoImportacaoNfsePaulistana records through the generic LeitorArquivo, handing it the
 * path and layout code unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento;
using Mivorio.Empresarial.Dominio.Interfaces;
using Mivorio.Empresarial.Servico.LeitorArquivo;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class LeitorArquivoImportacaoNfsePaulistana : ILeitorArquivoImportacaoNfse
    {
        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
        {
            var arquivo = new LeitorArquivo<ArquivoImportacaoNfsePaulistana>();
		    // ToArray yields a fixed-size list, so a caller that tries Add or Remove on the result
		    // gets NotSupportedException.
		    return arquivo.LerArquivoOuDiretorio(nomeArquivo, codigoLayout).ToArray();
        }
    }
}
