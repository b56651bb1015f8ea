/*
 * Wraps one reader implementation behind a single call: the reader is injected once, and
 * ObterListaNfseImportar forwards the file name and layout code to it unchanged and returns its
 * list.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class LeitorArquivoImportacaoNfseContexto
    {
        private readonly ILeitorArquivoImportacaoNfseFaturamento _leitorArquivoImportacaoNfse;

        public LeitorArquivoImportacaoNfseContexto(ILeitorArquivoImportacaoNfseFaturamento leitorArquivoImportacaoNfse)
        {
            _leitorArquivoImportacaoNfse = leitorArquivoImportacaoNfse;
        }

        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout)
        {
            // A null reader is accepted by the constructor and only fails here, on the first read,
            // with a general Exception.
            if (_leitorArquivoImportacaoNfse == null)
            {
                throw new Exception("Leitor de arquivo de importação de NFS-e não foi encontrado");
            }

            return _leitorArquivoImportacaoNfse.ObterListaNfseImportar(nomeArquivo, codigoLayout);
        }
    }
}
