/*
 * Strips a CNPJ to digits and queries a person record, or looks up a generic stored value by key.
 * Each call uses a new IntegracaoApi instance, and nothing is kept between calls.
 */
using Mivorio.Empresarial.IntegracaoBigData;
using Mivorio.Empresarial.IntegracaoBigData.Entidades;
using Mivorio.Empresarial.IntegracaoBigData.Entidades.DeskManager;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Negocios.Integracoes.BigData
{
    public class BigDataServico
    {
        public RequisicaoPessoaRetorno BuscarPessoaRequisicao(string cnpj)
        {
            // Splitting on every non-digit and joining the pieces keeps only the digits, so
            // "12.345.678/0001-90" becomes "12345678000190". A null argument makes Regex.Split
            // throw.
            cnpj = string.Join("", Regex.Split(cnpj, @"[^\d]"));
            IntegracaoApi _integracaoBigData = new IntegracaoApi();

            return _integracaoBigData.BuscarPessoa(cnpj);
        }

        public RequisicaoDadosGenerico BuscarDadoGenerico(string chave)
        {
            IntegracaoApi _intgracaoBigData = new IntegracaoApi();

            return _intgracaoBigData.BuscarDadoGenerico(chave);
        }
    }
}
