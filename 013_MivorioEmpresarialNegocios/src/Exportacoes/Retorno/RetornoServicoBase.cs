/*
 * Base for bank return processing, where T is the record type the file reader parses. The
 * constructor loads the convenio and stores the settlement parameters, then reads the file at
 * once. The subclass's GerarDadosTituloBaixa turns each record into a DadosTituloBaixaRetorno,
 * kept in one shared list. BaixarTitulos registers a receivable settlement for every qualifying
 * title in that list and flags it. RetornarTitulos exposes that same list, so callers see both the
 * lookup results and the flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.ArquivosBancarios;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public abstract class RetornoServicoBase<T> : IServicoRetorno where T : new()
    {
        protected readonly FinanceiroRepositorio _repositorioFinanceiro;

        private readonly List<DadosTituloBaixaRetorno> _titulosBaixar = new List<DadosTituloBaixaRetorno>();
        private readonly int _codigoHistorico;
        private readonly int _codigoContaCorrente;
        private readonly int _codigoUsuario;
        private readonly int? _codigoContaContabil;
        protected readonly Convenio _convenio;
        protected readonly string _linhasArquivo;
        protected readonly int _codigoEmpresa;

        protected RetornoServicoBase(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil, int codigoEmpresa, int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _convenio = _repositorioFinanceiro.ObterEntidade<Convenio>(codigoConvenio);
            _linhasArquivo = linhasArquivo;
            _codigoEmpresa = codigoEmpresa;
            _codigoHistorico = codigoHistorico;
            _codigoContaCorrente = codigoContaCorrente;
            _codigoUsuario = codigoUsuario;
            _codigoContaContabil = codigoContaContabil;
            // Called from the base constructor before any derived constructor body runs. Overrides
            // of LerArquivoRetorno and GerarDadosTituloBaixa therefore cannot rely on fields set
            // in a subclass constructor.
            LerArquivoRetorno();
        }

        protected virtual void LerArquivoRetorno()
        {
            var leitorBancario = new LeitorBancario<T>(_linhasArquivo);
            // Adds one entry per parsed record, in the order the reader returns them.
            leitorBancario.LerInformacoes().ForEach(x => _titulosBaixar.Add(GerarDadosTituloBaixa(x)));
        }

        protected abstract DadosTituloBaixaRetorno GerarDadosTituloBaixa(T tituloRetorno);

        protected DadosTituloBaixaRetorno BuscarDadosTitulo(long nossoNumero)
        {
            return _repositorioFinanceiro.BuscarDadosTituloReceberRetorno(nossoNumero);
        }

        protected DadosTituloBaixaRetorno BuscarDadosTitulo(long nossoNumero, int numeroParcela)
        {
            return _repositorioFinanceiro.BuscarDadosTituloReceberRetorno(nossoNumero, numeroParcela);
        }

        protected DadosTituloBaixaRetorno BuscarDadosTitulo(long nossoNumero, string numeroBacen, int codigoEmpresa)
        {
            return _repositorioFinanceiro.BuscarDadosTituloReceberRetorno(nossoNumero, numeroBacen, codigoEmpresa);
        }

        protected int? BuscarNumeroParcela(long nossoNumero, int codigoLancamento)
        {
            return _repositorioFinanceiro.BuscarNumeroParcela(nossoNumero, codigoLancamento);
        }

        /// <summary>
        /// An explicit account passed to the constructor wins. Otherwise the client's account for
        /// this company is looked up, giving null when the lookup returns null.
        /// </summary>
        private int? ObterContaContabil(int codigoCliente)
        {
            return _codigoContaContabil != null
                ? _codigoContaContabil
                : _repositorioFinanceiro.BuscarContaContabilEntidade(_codigoEmpresa, codigoCliente)?.CodigoContaContabilCliente;
        }

        private TituloReceberBaixa ObterTituloBaixa(DadosTituloBaixaRetorno tituloRetorno, int codigoMoeda, DateTime? dataPagamento = null)
        {
            // CodigoItem is one above the highest existing item for the launch and parcel, so each
            // settlement is added as a new item. Discounted titles go to the convenio's discount
            // account when one is set. An explicit payment date overrides the title's DataCredito.
            var baixa = new TituloReceberBaixa
            {
                CodigoLancamento = tituloRetorno.CodigoLancamento,
                NumeroParcela = tituloRetorno.NumeroParcela,
                CodigoItem = _repositorioFinanceiro.BuscarMaiorItemTituloReceberBaixa(tituloRetorno.CodigoLancamento, tituloRetorno.NumeroParcela) + 1,
                CodigoEmpresa = _codigoEmpresa,
                CodigoHistorico = _codigoHistorico,
                CodigoContaCorrente = tituloRetorno.Descontado && _convenio.CodigoContaCorrenteDesconto != null ? (int)_convenio.CodigoContaCorrenteDesconto : _codigoContaCorrente,
                CodigoUsuarioAtualizou = _codigoUsuario,
                CodigoUsuario = _codigoUsuario,
                DataPagamento = dataPagamento != null ? (DateTime)dataPagamento : tituloRetorno.DataCredito,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoMoeda = codigoMoeda,
                CodigoOrigemDados = 32,
                BaixadoRetornoBoleto = true,
                ValorPagamento = tituloRetorno.ValorSaldo,
                ValorDesconto = tituloRetorno.ValorDesconto,
                ValorJuros = tituloRetorno.ValorJuros,
                CodigoContaContabil = ObterContaContabil(tituloRetorno.CodigoCliente),
            };
            return baixa;
        }

        public void BaixarTitulos(int codigoMoeda, DateTime? dataPagamento = null)
        {
            // A title qualifies only if it was located and not yet settled. Its occurrence must
            // also either reduce, after stripping non-digits, to "06" or "09" (so "06 -
            // Liquidação" passes but "061" does not) or equal "Liquidação" or "Baixa" exactly.
            foreach (var item in _titulosBaixar
                .Where(x => x.Localizado && (new List<string> { "06", "09" }.Contains(string.Join("", System.Text.RegularExpressions.Regex.Split(x.DescricaoIdentificacaoOcorrencia, @"[^\d]"))) || new List<string> { "Liquidação", "Baixa" }.Contains(x.DescricaoIdentificacaoOcorrencia)) && x.Baixado == false))
            {
                _repositorioFinanceiro.CadastrarEntidade(ObterTituloBaixa(item, codigoMoeda, dataPagamento));
                // The flag stops a later BaixarTitulos call on the same instance from registering
                // the title again.
                item.Baixado = true;
            }
        }

        public List<DadosTituloBaixaRetorno> RetornarTitulos()
        {
            // Returns the internal list itself, so changes made by the caller affect later
            // BaixarTitulos calls.
            return _titulosBaixar;
        }
    }
}
