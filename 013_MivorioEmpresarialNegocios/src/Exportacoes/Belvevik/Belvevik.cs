/*
 * Builds a text export of accounting data for one company, branch, date range and set of entry
 * sources, made of three blocks produced in a fixed order. The constructors load the branch and
 * hold every filter in fields, so each block method reads the same state and asks the repository
 * for its records. Each record renders its own line through Gerar, and every block method adds the
 * number of records it emitted to a running total. GerarLayout calls the three block methods once
 * each, so that total reflects all blocks only after it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Enums;
using Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros;
using Mivorio.Empresarial.Repositorio.Exportacoes.Belvevik;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Belvevik
{
    public class Belvevik
    {
        #region Propriedades

        private Repositorio.Exportacoes.Belvevik.BelvevikRepositorio _belvevikRepositorio;
        /// <summary>
        /// A flags value: GerarBlocoLc1 tests each source bit separately, so several sources can be
        /// combined in one export.
        /// </summary>
        private OrigemLancamentoContabil _origemLancamento;
        private int _codigoEmpresa;
        private int _codigoFilial;
        private DateTime _dataInicio;
        private DateTime _dataFinal;
        private Entities.Filial.Filial _filial;
        /// <summary>
        /// Accumulates across calls and is never reset, so calling GerarLayout or a block method
        /// twice on the same instance counts those records twice.
        /// </summary>
        public int NumeroRegistros { get; private set; }

        #endregion

        #region Construtores
        public Belvevik(IRepositorioBase repositorio, OrigemLancamentoContabil origemLancamento, int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            InicializarObjetos(repositorio, origemLancamento, codigoEmpresa, codigoFilial, dataInicio, dataFinal);
        }

        public Belvevik(OrigemLancamentoContabil origemLancamento, int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            // Same as the other constructor, but uses the shared repository instance from
            // RepositorioBaseEmpresarial instead of one passed in.
            InicializarObjetos(RepositorioBaseEmpresarial.ObterInstancia, origemLancamento, codigoEmpresa, codigoFilial, dataInicio, dataFinal);
        }
        #endregion

        #region Métodos

        private void InicializarObjetos(IRepositorioBase repositorio, OrigemLancamentoContabil origemLancamento, int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            _belvevikRepositorio = new BelvevikRepositorio(repositorio);
            // The branch is read from the repository here, at construction time; only the
            // NotasCompra source in GerarBlocoLc1 uses it later.
            _filial = new FilialRepositorio(repositorio).ObterFilial(codigoFilial, codigoEmpresa);
            _origemLancamento = origemLancamento;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _dataInicio = dataInicio;
            _dataFinal = dataFinal;
        }

        /// <summary>
        /// Gera bloco Cta
        /// Dados Cadastrais de Contas
        /// Obrigatório. Deve aparecer uma vez no leiaute, antes do Bloco Lc1.
        /// </summary>
        /// <returns></returns>
        public string GerarBlocoCta()
        {
            var stringBlocoCta = new StringBuilder();
            var cta = _belvevikRepositorio.ObterBlocoDadosCadastraisConta(_origemLancamento, _codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal);

            // Records are written in the order the repository returns them, one line each; an
            // empty result yields an empty string.
            cta.ToList().ForEach(x => stringBlocoCta.AppendLine(x.Gerar()));

            // Adds rather than assigns, so the count keeps the records of blocks generated
            // earlier.
            NumeroRegistros += cta.Count();
            return stringBlocoCta.ToString();
        }

        /// <summary>
        /// Gera bloco Trc
        /// Dados Cadastrais de Terceiros
        /// Obrigatório. Deve aparecer uma vez no leiaute, antes do Bloco Lc1.
        /// </summary>
        /// <returns></returns>
        public string GerarBlocoTrc()
        {
            var stringBlocoTrc = new StringBuilder();
            var trc = _belvevikRepositorio.ObterDadosCadastraisTerceiro(_origemLancamento, _codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal);

            trc.ToList().ForEach(x => stringBlocoTrc.AppendLine(x.Gerar()));

            NumeroRegistros += trc.Count();
            return stringBlocoTrc.ToString();
        }

        /// <summary>
        /// Gera bloco Lc1
        /// Dados Principais do Lançamento 
        /// Obrigatório. Deve aparecer ao menos uma vez no leiaute.
        /// </summary>
        /// <returns></returns>
        public string GerarBlocoLc1()
        {
            var stringBlocoLc1 = new StringBuilder();
            var dadosPrincipaisLancamentos = new List<DadosPrincipaisLancamento>();
            // Sequence number given to each entry, starting at 1, after all selected sources are
            // gathered.
            var contador = 1;

            // Each source flag set in the filter appends its entries, and the checks run in this
            // fixed order; that order decides the Ordem numbers below.
            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.Transferencias))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoTransferencias(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosSaidas))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoLancamentosDiariosSaidas(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAPagar))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoContasAPagar(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAReceber))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoContasAReceber(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosEntradas))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoLancamentosDiariosEntradas(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.ChequesRecebidosMovimentacao))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoChequesRecebidosMovimentacao(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.NotasVendas))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoNotasVendas(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.NotasCompra))
            {
                // Purchase notes also need the branch's default accounting integration plan,
                // loaded in the constructor.
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoNotasCompra(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal,
                    _filial.PlanoPadraoIntegracaoContabil));
            }

            if (_origemLancamento.HasFlag(OrigemLancamentoContabil.OutrasNotas))
            {
                dadosPrincipaisLancamentos.AddRange(_belvevikRepositorio.ObterBlocoDadosPrincipaisLancamentoOutrasNotas(_codigoEmpresa, _codigoFilial, _dataInicio, _dataFinal));
            }

            // Counted before rendering, so every gathered entry counts even though nothing is
            // filtered out afterwards.
            NumeroRegistros += dadosPrincipaisLancamentos.Count();
            // Entries are numbered 1, 2, 3 across all sources combined, e.g. two transfers then
            // one purchase note get 1, 2 and 3.
            dadosPrincipaisLancamentos.ToList().ForEach(x => x.Ordem = contador++);
            // Strips dots, hyphens and slashes from the third-party identifier, e.g.
            // "12.345.678/0001-90" becomes "12345678000190"; the value must not be null or Replace
            // throws.
            dadosPrincipaisLancamentos.ToList().ForEach(x => x.TerceiroCredito = x.TerceiroCredito.Replace(".", "").Replace("-", "").Replace("/", ""));
            dadosPrincipaisLancamentos.ToList().ForEach(x => x.TerceiroDebito = x.TerceiroDebito.Replace(".", "").Replace("-", "").Replace("/", ""));
            // Lines are rendered only after numbering and cleanup, so Gerar sees the final Ordem
            // and identifiers.
            dadosPrincipaisLancamentos.ToList().ForEach(x => stringBlocoLc1.AppendLine(x.Gerar()));
            return stringBlocoLc1.ToString();
        }

        public string GerarLayout()
        {
            var stringLayoutCompleto = new StringBuilder();

            // Cta and Trc are generated before Lc1, as their summaries require; AppendLine on a
            // block that already ends in a newline leaves a blank line between blocks.
            stringLayoutCompleto.AppendLine(this.GerarBlocoCta());

            stringLayoutCompleto.AppendLine(this.GerarBlocoTrc());

            stringLayoutCompleto.AppendLine(this.GerarBlocoLc1());

            return stringLayoutCompleto.ToString();
        }
        #endregion
    }
}
