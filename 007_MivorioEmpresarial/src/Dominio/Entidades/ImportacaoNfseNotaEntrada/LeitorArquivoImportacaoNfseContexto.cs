/*
 * Wraps the ILeitorArquivoImportacaoNfse passed to its constructor and forwards each request for
 * the list of records to it, passing the file name and layout code through unchanged.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class LeitorArquivoImportacaoNfseContexto
    {
        public readonly ILeitorArquivoImportacaoNfse _leitorArquivoImportacaoNfse;

        public LeitorArquivoImportacaoNfseContexto(ILeitorArquivoImportacaoNfse leitorArquivoImportacaoNfse)
        {
            _leitorArquivoImportacaoNfse = leitorArquivoImportacaoNfse;
        }

        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout)
        {
            // The null check runs on every call rather than in the constructor, so a context built
            // with null is accepted and fails only when used, with a plain Exception.
            if (_leitorArquivoImportacaoNfse == null)
            {
                throw new Exception("Leitor de arquivo de importação de NFS-e não foi encontrado");
            }

            return _leitorArquivoImportacaoNfse.ObterListaNfseImportar(nomeArquivo, codigoLayout);
        }
    }
}
