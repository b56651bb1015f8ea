/*
 * Looks up card brands and payment methods through one FinanceiroRepositorio, built in the
 * constructor from the given base repository and shared by every method. Most methods pass their
 * arguments straight to that repository. The brand check registers a missing brand as a side
 * effect. The TEF lookup turns optional transaction data into numeric codes, and the digital
 * wallet lookup parses its number before building a filter.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Globalization;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FormaPagamentoServico
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;

        public FormaPagamentoServico(IRepositorioBase repositorioBase)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
        }

        /// <summary>
        /// Builds an unsaved brand in which only the name comes from input; both user codes are 0
        /// and both dates are the current local time.
        /// </summary>
        private BandeiraCartao CriarBandeira(string nomeBandeira)
        {
            return new()
            {
                Nome = nomeBandeira,
                CodigoUsuarioAtualizou = 0,
                CodigoUsuario = 0,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now
            };
        }

        public bool VerificarExistenciaBandeira(string nomeBandeira)
        {
            // Returns whether the brand already existed before the call, not whether it exists
            // afterwards: a missing brand is saved here and the call still returns false, so a
            // second call with the same name returns true.
            if (_repositorioFinanceiro.BuscarBandeiraPorNome(nomeBandeira)  is null)
            {
                _repositorioFinanceiro.CadastrarEntidade(CriarBandeira(nomeBandeira));
                return false;
            }
            return true;
        }

        public BandeiraCartao BuscarBandeiraPorCodigoSitef(string codigoSitef)
        {
            return _repositorioFinanceiro.BuscarBandeiraPorCodigoSitef(codigoSitef);
        }

        public FormaPagamento BuscarFormaPagamentoBandeira(TipoPagamentoCartao tipoPagamentoCartao, string nomeBandeira)
        {
            return _repositorioFinanceiro.BuscarFormaPagamentoBandeira(tipoPagamentoCartao, nomeBandeira);
        }

        public FormaPagamento BuscarFormaPagamentoCodigoBandeira(TipoPagamentoCartao tipoPagamentoCartao, int codigoBandeira)
        {
            return _repositorioFinanceiro.BuscarFormaPagamentoCodigoBandeira(tipoPagamentoCartao, codigoBandeira);
        }

        public FormaPagamento BuscarFormaPagamentoBandeiraCodigoTef(TipoPagamentoCartao tipoPagamentoCartao, string codigoBandeiraSitef, BD.Tabelas.Armamento.Enum.EstadoEnum estadoFilial, DadosTransacao? dadosTransacao = null)
        {
            // Without transaction data the repository gets -1 as the TEF payment type and 0 as the
            // NFe payment type; with it, both enum values are passed as their integer codes.
            int tipoPagamentoTef = dadosTransacao is null ? -1 : (int)dadosTransacao.TipoPagamento;
            int tipoPagamentoNfe = dadosTransacao is null ? 0 : (int)dadosTransacao.TipoPagamentoNfe;

            return _repositorioFinanceiro.BuscaFormaPagamentoPorCodigoBandeiraTef(tipoPagamentoCartao, codigoBandeiraSitef, tipoPagamentoTef, tipoPagamentoNfe, estadoFilial);
        }

        public FormaPagamento? BuscarFormaPagamento(int codigoFormaPagamento)
        {
            return _repositorioFinanceiro.ObterFormaPagamento(codigoFormaPagamento);
        }

        public FormaPagamento? BuscarFormaPagamentoCarteiraDigital(string numeroCarteiraDigital)
        {
            // Input that is not an integer under invariant rules, such as null, "12a" or "1,5",
            // returns null without querying the repository.
            if (!long.TryParse(numeroCarteiraDigital, NumberStyles.Integer, CultureInfo.InvariantCulture, out long numero))
                return null;

            // The filter is rebuilt from the parsed number rather than the raw text, so " 007 "
            // becomes NR_CARTEIRA_DIGITAL = 7.
            return _repositorioFinanceiro.ObterEntidade<FormaPagamento>("NR_CARTEIRA_DIGITAL = " + numero.ToString(CultureInfo.InvariantCulture));
        }
    }
}
