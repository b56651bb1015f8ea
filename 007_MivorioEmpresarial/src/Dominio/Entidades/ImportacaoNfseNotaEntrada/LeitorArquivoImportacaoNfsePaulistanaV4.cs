/*
 * Hands the path and layout code to a LeitorArquivo typed to ArquivoImportacaoNfsePaulistanaV4 and
 * copies its results into an array, which is fixed-size, so adding to it throws.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Dominio.Interfaces;
using Mivorio.Empresarial.Servico.LeitorArquivo;
using Mivorio.Empresarial.Dominio.Atributos;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class LeitorArquivoImportacaoNfsePaulistanaV4 : ILeitorArquivoImportacaoNfse
    {
        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout)
        {
            var leitor = new LeitorArquivo<ArquivoImportacaoNfsePaulistanaV4>();

            return leitor.LerArquivoOuDiretorio(nomeArquivo, codigoLayout).ToArray();
        }
    }
}
