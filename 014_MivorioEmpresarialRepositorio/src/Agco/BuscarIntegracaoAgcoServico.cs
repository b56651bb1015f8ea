/*
 * Reads accounting data for one company, branch and user to feed an account-and-department
 * integration. It lists chart accounts that have a linked account and department, reads the user's
 * temporary trial-balance rows, and computes signed balances. Balances come from two sources. LINQ
 * queries join posted entries to the chart through their debit or credit account. Raw SQL, run
 * through the base repository singleton, reads the temporary and posted balance tables. The
 * constructor's company, branch and user codes scope most queries. The class also returns the
 * company's decrypted CnpjCpf value and the branch flag that turns the integration on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio.Agco
{
    public class BuscarIntegracaoAgcoServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly int _codigoUsuario;        
        /// <summary>
        /// Runs the raw SQL queries below; it comes from the shared instance, not from _contexto.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        public BuscarIntegracaoAgcoServico(BancoContexto bancoContexto, int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            _contexto = bancoContexto;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        /// <summary>
        /// The filter runs in the database, but ToList comes before GroupBy, so grouping happens in
        /// memory. One row is kept per pair of linked account and department. For example, two
        /// accounts both linked to account 100 and department 5 yield a single entry, whichever
        /// came first. A group is never empty, so FirstOrDefault never returns null here.
        /// </summary>
        public List<PlanoConta> ObterContasAgcoVinculada()
        {
            return _contexto.PlanoContas
                            .Where(planoContas => planoContas.NumeroContaVinculadaAgco != null && planoContas.NumeroDepartamentoAgco != null && planoContas.CodigoEmpresa == _codigoEmpresa)
                            .ToList()
                            .GroupBy(x => new {x.NumeroContaVinculadaAgco, x.NumeroDepartamentoAgco})
                            .Select(x => x.FirstOrDefault())
                            .ToList();
        }
        /// <summary>
        /// Filters by the argument, not by the constructor's user code. Rows are reduced to one per
        /// pair of account code and classification, keeping the first one read.
        /// </summary>
        public List<DadosTempBalancete> ObterBalancete(int codigoUsuario)
        {
            return _contexto.DadosTempBalancetes.Where(balancete => balancete.CodigoUsuario == codigoUsuario)
                .ToList()
                .GroupBy(x => new {x.CodigoContaCTB, x.Classificacao})
                .Select(x => x.FirstOrDefault())
                .ToList();
        }

        /// <summary>
        /// Same deduplication as ObterBalancete, but only rows with Tipo equal to 1 are read.
        /// </summary>
        public List<DadosTempBalancete> ObterBalanceteContaSintetica(int codigoUsuario)
        {
            return _contexto.DadosTempBalancetes.Where(balancete => balancete.CodigoUsuario == codigoUsuario && balancete.Tipo == 1)
                .ToList()
                .GroupBy(x => new {x.CodigoContaCTB, x.Classificacao})
                .Select(x => x.FirstOrDefault())
                .ToList();
        }
        /// <summary>
        /// Keeps prior-balance rows whose account has no temporary balance row for the same user.
        /// These are accounts that appear only through their previous balance. The Any check runs
        /// in the database before the in-memory deduplication by account and classification.
        /// </summary>
        public List<DadosTempBalanceteSaldoAnterior> ObterContasSemMovimentacao(int codigoUsuario)
        {
            return _contexto.DadosTempBalanceteSaldoAnteriors.Where(lista => lista.CodigoUsuario == codigoUsuario && !_contexto.DadosTempBalancetes.Any(d => d.CodigoContaCTB == lista.CodigoContaCTB && d.CodigoUsuario == lista.CodigoUsuario && d.CodigoUsuario == codigoUsuario && lista.CodigoUsuario == codigoUsuario))
                .ToList()
                .GroupBy(x => new {x.CodigoContaCTB, x.Classificacao})
                .Select(x => x.FirstOrDefault())
                .ToList();
        }
        public List<DadosTempBalanceteSaldoAnterior> ObterBalanceteSaldoAnterior(int codigoUsuario)
        {
            return _contexto.DadosTempBalanceteSaldoAnteriors.Where(balancete => balancete.CodigoUsuario == codigoUsuario)
                .ToList()
                .GroupBy(x => new {x.CodigoContaCTB, x.Classificacao})
                .Select(x => x.FirstOrDefault())
                .ToList();
        }

        /// <summary>
        /// Pairs each posted entry with the chart account matching its debit account in the same
        /// company. It keeps entries with a positive CodigoLancamento dated up to and including
        /// dataLancamento, for this company, branch, linked account and department. Both grouping
        /// keys are fixed by the filter, so at most one group exists, and FirstOrDefault yields 0
        /// when nothing matches.
        /// </summary>
        private decimal TotalValorLancamentoContaDebitoAgrupado(DateTime dataLancamento, int codigoContaAgco, int? codigoDepartamento)
        {
            return _contexto.DadosBalancetes
                .SelectMany(balancete => _contexto.PlanoContas.Where(x => x.CodigoEmpresa == balancete.CodigoEmpresa && x.CodigoConta == balancete.CodigoContaDebito),
                    (balancete, planoContas) => new {balancete, planoContas})
                .Where(h => h.balancete.CodigoLancamento > 0 && h.balancete.DataLancamento <= dataLancamento
                && h.balancete.CodigoEmpresa == _codigoEmpresa && h.balancete.CodigoFilial == _codigoFilial &&
                h.planoContas.NumeroContaVinculadaAgco == codigoContaAgco && h.balancete.NumeroDepartamentoAgco == codigoDepartamento)
                .GroupBy(x => new { x.planoContas.NumeroContaVinculadaAgco, x.balancete.NumeroDepartamentoAgco})
                .Select(g => g.Sum(x => x.balancete.ValorLancamento))
                .FirstOrDefault();
        }

        /// <summary>
        /// Mirror of the debit total, joining through CodigoContaCredito instead of
        /// CodigoContaDebito.
        /// </summary>
        private decimal TotalValorLancamentoContaCreditoAgrupadas(DateTime dataLancamento, int codigoContaAgco, int? codigoDepartamento)
        {
            return _contexto.DadosBalancetes
                .SelectMany(balancete => _contexto.PlanoContas.Where(x => x.CodigoEmpresa == balancete.CodigoEmpresa && x.CodigoConta == balancete.CodigoContaCredito),
                    (balancete, planoContas) => new {balancete, planoContas})
                .Where(h => h.balancete.CodigoLancamento > 0 && h.balancete.DataLancamento <= dataLancamento
                && h.balancete.CodigoEmpresa == _codigoEmpresa && h.balancete.CodigoFilial == _codigoFilial &&
                h.planoContas.NumeroContaVinculadaAgco == codigoContaAgco && h.balancete.NumeroDepartamentoAgco == codigoDepartamento)
                .GroupBy(x => new { x.planoContas.NumeroContaVinculadaAgco, x.balancete.NumeroDepartamentoAgco})
                .Select(g => g.Sum(x => x.balancete.ValorLancamento))
                .FirstOrDefault();
        }

        /// <summary>
        /// For a debit-nature account ('D'), the result is debits minus credits; otherwise it is
        /// credits minus debits. Then the first character of classificacao adjusts the sign, so
        /// classificacao must hold at least one character. Example: 'D' with debits 500 and credits
        /// 200 gives 300. Class "2" turns a positive 300 into -300 and leaves negatives as they
        /// are, so it never returns a positive value. Class "3" always flips the sign, giving -300.
        /// Any other class returns 300.
        /// </summary>
        public decimal TotalValorLancamentoContasAgrupadas(DateTime dataLancamento, int conta, char numeroConta,
            string classificacao, int? codigoDepartamento)
        {

            decimal numeroRetorno;

            if (numeroConta == 'D')
            {
                numeroRetorno =
                    TotalValorLancamentoContaDebitoAgrupado(dataLancamento, conta, codigoDepartamento) - TotalValorLancamentoContaCreditoAgrupadas(dataLancamento, conta, codigoDepartamento);
            }
            else
            {
                numeroRetorno =
                    TotalValorLancamentoContaCreditoAgrupadas(dataLancamento, conta, codigoDepartamento)
                    - TotalValorLancamentoContaDebitoAgrupado(dataLancamento, conta, codigoDepartamento);
            }

            if (classificacao.Substring(0, 1) == "2")
            {
                if (numeroRetorno < 0)
                {
                    return numeroRetorno;
                }

                return numeroRetorno * -1;
            }

            if (classificacao.Substring(0, 1) == "3")
            {
                return numeroRetorno * -1;
            }

            return numeroRetorno;
        }

        /// <summary>
        /// Same sign rules as TotalValorLancamentoContasAgrupadas, but the totals ignore the
        /// department and sum every entry linked to the account.
        /// </summary>
        public decimal TotalValorLancamentoContas(DateTime dataLancamento, int conta, char numeroConta,
            string classificacao)
        {

            decimal numeroRetorno;

            if (numeroConta == 'D')
            {
                numeroRetorno =
                    TotalValorLancamentoContaDebito(dataLancamento, conta) - TotalValorLancamentoContaCredito(dataLancamento, conta);
            }
            else
            {
                numeroRetorno =
                    TotalValorLancamentoContaCredito(dataLancamento, conta)
                    - TotalValorLancamentoContaDebito(dataLancamento, conta);
            }

            if (classificacao.Substring(0, 1) == "2")
            {
                if (numeroRetorno < 0)
                {
                    return numeroRetorno;
                }

                return numeroRetorno * -1;
            }

            if (classificacao.Substring(0, 1) == "3")
            {
                return numeroRetorno * -1;
            }

            return numeroRetorno;
        }

        /// <summary>
        /// Sums previous balance plus credits minus debits over the temporary balance rows of the
        /// constructor's user, treating missing values as 0. The outer ISNULL gives 0 when no row
        /// matches. dataLancamento is not used in the query.
        /// </summary>
        public decimal TotalValorLancamentos(DateTime dataLancamento, int contaAgco, int departamentoAgco)
        {
            var retorno = _repositorioBase.BuscarPorQuery<decimal>(@"SELECT ISNULL(SUM(ISNULL(VL_SALDO_ANTERIOR, 0) + ISNULL(VL_CREDITO, 0) - ISNULL(VL_DEBITO, 0)),0) AS SALDO " +
                    $@" FROM SRE_TMP_BALANCETE " +
                    $@" WHERE NR_CONTA_VINCULADA_AGCO = { contaAgco } AND NR_DEPARTAMENTO_AGCO = { departamentoAgco }" +
                    $@" AND CD_USUARIO = { _codigoUsuario }");

            return retorno;
        }
        /// <summary>
        /// Debit-nature balance: previous balance plus debits minus credits. For example, previous
        /// 100, debits 50 and credits 20 give 130.
        /// </summary>
        public decimal TotalValorLancamentosDebito(DateTime dataLancamento, int contaAgco, int departamentoAgco)
        {
            var retorno = _repositorioBase.BuscarPorQuery<decimal>(@"SELECT ISNULL(SUM(ISNULL(VL_SALDO_ANTERIOR, 0) + (ISNULL(VL_DEBITO, 0) - ISNULL(VL_CREDITO, 0))),0) AS SALDO " +
                    $@" FROM SRE_TMP_BALANCETE " +
                    $@" WHERE NR_CONTA_VINCULADA_AGCO = { contaAgco } AND NR_DEPARTAMENTO_AGCO = { departamentoAgco }" +
                    $@" AND CD_USUARIO = { _codigoUsuario }");

            return retorno;
        }
        /// <summary>
        /// Reads posted entries in SRE_BALANCETE, not the temporary table, and returns 0 when
        /// nothing matches.
        /// </summary>
        public decimal TotalValorLancamentosCreditoSaldoAnterior(DateTime dataInicial, int contaAgco, int departamentoAgco)
        {
            // Only credit entries strictly before dataInicial are counted, as the debit method
            // counts debit ones. Style 102 in CONVERT reads the date text as yyyy.mm.dd.
            decimal retorno = _repositorioBase.BuscarPorQuery<decimal>($@" SELECT ISNULL(SUM(VL_LANCAMENTO),0) AS SALDO " +
                $@" FROM SRE_BALANCETE " +
                $@" WHERE NR_CONTA_VINCULADA_AGCO = { contaAgco } AND NR_DEPARTAMENTO_AGCO = { departamentoAgco }" +
                $@" AND (DT_LANCAMENTO < CONVERT(DATETIME, '{ dataInicial:yyyy.MM.dd}', 102))" +
                $@" AND (CD_CONTA_CREDITO > 0)" +
                $@" AND CD_USUARIO = { _codigoUsuario }");

            return retorno;
        }
        /// <summary>
        /// Counterpart of the credit method: counts entries with a positive debit account code
        /// dated strictly before dataInicial.
        /// </summary>
        public decimal TotalValorLancamentosDebitoSaldoAnterior(DateTime dataInicial, int contaAgco, int departamentoAgco)
        {
            decimal retorno = _repositorioBase.BuscarPorQuery<decimal>($@"SELECT ISNULL(SUM(VL_LANCAMENTO),0) AS SALDO " +
                $@" FROM SRE_BALANCETE " +
                $@" WHERE NR_CONTA_VINCULADA_AGCO = { contaAgco } AND NR_DEPARTAMENTO_AGCO = { departamentoAgco }" +
                $@" AND (DT_LANCAMENTO < CONVERT(DATETIME, '{ dataInicial:yyyy.MM.dd}', 102))" +
                $@" AND (CD_CONTA_DEBITO > 0)" +
                $@" AND CD_USUARIO = { _codigoUsuario }");

            return retorno;
        }
        /// <summary>
        /// Yields the same value as TotalValorLancamentos, since the added parentheses do not
        /// change the arithmetic.
        /// </summary>
        public decimal TotalValorLancamentosCredito(DateTime dataLancamento, int contaAgco, int departamentoAgco)
        {
            var retorno = _repositorioBase.BuscarPorQuery<decimal>(@"SELECT ISNULL(SUM(ISNULL(VL_SALDO_ANTERIOR, 0) + (ISNULL(VL_CREDITO, 0) - ISNULL(VL_DEBITO, 0))),0) AS SALDO " +
                    $@" FROM SRE_TMP_BALANCETE " +
                    $@" WHERE NR_CONTA_VINCULADA_AGCO = { contaAgco } AND NR_DEPARTAMENTO_AGCO = { departamentoAgco }" +
                    $@" AND CD_USUARIO = { _codigoUsuario }");

            return retorno;
        }

        /// <summary>
        /// Unlike the grouped version, this has no department filter and sums directly over all
        /// matching entries linked to the account.
        /// </summary>
        private decimal TotalValorLancamentoContaDebito(DateTime dataLancamento, int codigoContaAgco)
        {
            return _contexto.DadosBalancetes
                .SelectMany(balancete =>  _contexto.PlanoContas.Where(x => x.CodigoEmpresa == balancete.CodigoEmpresa && x.CodigoConta == balancete.CodigoContaDebito),
                    (balancete, planoContas) => new { balancete, planoContas })
                .Where(h => h.balancete.CodigoLancamento > 0 && h.balancete.DataLancamento <= dataLancamento
                && h.balancete.CodigoEmpresa == _codigoEmpresa && h.balancete.CodigoFilial == _codigoFilial &&
                h.planoContas.NumeroContaVinculadaAgco == codigoContaAgco)
                .Sum(h => h.balancete.ValorLancamento);
        }

        private decimal TotalValorLancamentoContaCredito(DateTime dataLancamento, int codigoContaAgco)
        {
            return _contexto.DadosBalancetes
                .SelectMany(balancete => _contexto.PlanoContas.Where(x => x.CodigoEmpresa == balancete.CodigoEmpresa && x.CodigoConta == balancete.CodigoContaCredito),
                    (balancete, planoContas) => new { balancete, planoContas })
                .Where(h => h.balancete.CodigoLancamento > 0 && h.balancete.DataLancamento <= dataLancamento
                && h.balancete.CodigoEmpresa == _codigoEmpresa && h.balancete.CodigoFilial == _codigoFilial &&
                h.planoContas.NumeroContaVinculadaAgco == codigoContaAgco)
                .Sum(h => h.balancete.ValorLancamento);
        }

        /// <summary>
        /// Returns the stored, still encrypted value, or null when no company has the constructor's
        /// code.
        /// </summary>
        private string BuscarCnpjEmpresa()
        {
            return _contexto.Empresas
                .Where(empresa => empresa.Codigo == _codigoEmpresa)
                .Select(empresa => empresa.CnpjCpf)
                .FirstOrDefault();
        }

        /// <summary>
        /// Decrypts the value from BuscarCnpjEmpresa with a new CriptografiaServico on each call.
        /// </summary>
        public string BuscarCnpjDescriptoEmpresa()
        {
            var criptografiaServico = new CriptografiaServico();
            return criptografiaServico.Decifra(BuscarCnpjEmpresa());
        }

        /// <summary>
        /// Reads the IntegrarAgco flag for the constructor's company and branch; FirstOrDefault
        /// yields false when no such row exists.
        /// </summary>
        public bool RealizarIntegracaoAgco()
        {
            return _contexto.FilialDadosAdicionais
                .Where(filialDadosAdicionais => filialDadosAdicionais.CodigoEmpresa == _codigoEmpresa && filialDadosAdicionais.CodigoFilial == _codigoFilial)
                .Select(filialDadosAdicionais => filialDadosAdicionais.IntegrarAgco)
                .FirstOrDefault();
        }
    }
}
