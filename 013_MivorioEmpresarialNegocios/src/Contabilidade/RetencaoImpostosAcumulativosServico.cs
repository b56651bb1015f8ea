/*
 * Works out how much INSS, IRRF, PIS, COFINS and CSLL to withhold on a billing note's service
 * items, counting amounts already recorded for the same client document in the same period against
 * minimum-withholding thresholds. ReterImpostosCumulativosSobreServicos is the entry point. It
 * deletes the note's earlier cumulative row, reads the note, client and item data, and zeroes
 * taxes that are not withheld. It then gets the accumulated sums and thresholds, decides each
 * amount, inserts a new cumulative row, spreads the amounts over the items and runs the totalling
 * procedure. The company tax configuration is loaded once in the constructor, and the daily
 * accumulator is created per call before it is read.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento;
    using Mivorio.Empresarial.Entities.Contabilidade;
    using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
    using Mivorio.Empresarial.Repositorio.Faturamentos;

    /// <summary>
    /// One instance serves a single company, because the tax configuration is read in the
    /// constructor from the company code and is not reloaded.
    /// </summary>
    public class RetencaoImpostosAcumulativosServico
    {
        /// <summary>
        /// Runs every SQL statement in this class, both reads and writes.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        /// <summary>
        /// The company's tax configuration. Its PeriodoCumulativo decides whether accumulated
        /// values come from the monthly SQL sum or from the daily accumulator.
        /// </summary>
        private readonly Entities.Impostos.Imposto _imposto;
        /// <summary>
        /// Assigned only inside ReterImpostosCumulativosSobreServicos when the period is Diario.
        /// BuscarValoresAcumulados reads it whenever the period is not Mensal, so it must be
        /// assigned before that read.
        /// </summary>
        private RetencaoImpostosAcumulativosDiarioServico _servicoAcumulacaoDiaria;

        public RetencaoImpostosAcumulativosServico(IRepositorioBase repositorioBase, int codigoEmpresa)
        {
            _repositorioBase = repositorioBase;
            // The configuration is fetched here, so a change to it in the database is only seen by
            // a new instance.
            _imposto = new FaturamentoRepositorio(repositorioBase).ObterConfiguacoesImpostoEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// Prefers the first value unless it is exactly zero. For example, (0, 12.5) gives 12.5 and
        /// (3, 12.5) gives 3. Callers pass the already-retained column first and the calculated tax
        /// second.
        /// </summary>
        private decimal RetornarValorNaoZerado(decimal primeiroValor, decimal segundoValor)
        {
            return primeiroValor != 0 ? primeiroValor : segundoValor;
        }

        /// <summary>
        /// Returns true as soon as any of the six flags is false, so the grouped PIS/COFINS/CSLL
        /// rule applies only when both the client and the note's services withhold all three. For
        /// example, if every flag is true except the services' RetemCsll, the result is true and
        /// each tax is tested on its own.
        /// </summary>
        private bool RetemPisCofinsCsllIndividualmente(RetencaoImpostosDadosNotaECliente dadosCliente, RetencaoImpostosDadosServicos dadosServicos)
        {
            return !dadosCliente.RetemPisCliente || !dadosServicos.RetemPis ||
                    !dadosCliente.RetemCofinsCliente || !dadosServicos.RetemCofins ||
                    !dadosCliente.RetemCsllCliente || !dadosServicos.RetemCsll;
        }

        /// <summary>
        /// Removes the note's rows from the cumulative table. The entry method calls this first, so
        /// the period sums read later do not include this note's own earlier row.
        /// </summary>
        public void ExcluirImpostosAcumuladosNota(int codigoLancamento)
        {
            var sqlExcluirImpostosAcumuladosNota = string.Format("DELETE FROM TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO WHERE CD_LANCAMENTO = {0} ", codigoLancamento);
            _repositorioBase.Query(sqlExcluirImpostosAcumuladosNota);
        }

        /// <summary>
        /// Reads one row joining the note to its client. The CASE turns the public-entity flag into
        /// 0 or 1, and the CPF/CNPJ is cleaned by the same database function used in the
        /// accumulation filters.
        /// </summary>
        private RetencaoImpostosDadosNotaECliente BuscarDadosNotaECliente(int codigoLancamento)
        {
            var sqlDadosNotaECliente = new StringBuilder();
            sqlDadosNotaECliente.Append(" SELECT NOTA.CD_EMPRESA as CodigoEmpresa, dbo.LIMPAR_CNPJ_ALFANUMERICO(CLIENTE.NR_CPFCNPJ) as CpfCnpjCliente, NOTA.DT_EMISSAO as DataEmissaoNota, NOTA.VL_SERVICOS as ValorServicosNota, ");
            sqlDadosNotaECliente.Append(" CLIENTE.X_DESCONTA_RETENCAO_TOTAL_NF as DescontaRetencaoTotalNF, (CASE WHEN CLIENTE.X_ENTIDADE_PUBLICA = 1 THEN 1 ELSE 0 END) as EntidadePublica, CLIENTE.X_RETEM_COFINS as RetemCofinsCliente, ");
            sqlDadosNotaECliente.Append(" CLIENTE.X_RETEM_CSLL as RetemCsllCliente, CLIENTE.X_RETEM_INSS as RetemInssCliente, CLIENTE.X_RETEM_IRRF as RetemIrrfCliente, CLIENTE.X_RETEM_PIS as RetemPisCliente ");
            sqlDadosNotaECliente.Append(" FROM TBL_NOTAS_FATURAMENTO NOTA WITH (NOLOCK) ");
            sqlDadosNotaECliente.Append(" INNER JOIN TBL_ENTIDADES CLIENTE ON CLIENTE.CD_ENTIDADE = NOTA.CD_CLIENTE ");
            sqlDadosNotaECliente.Append(" WHERE NOTA.CD_LANCAMENTO = " + codigoLancamento);
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosDadosNotaECliente>(sqlDadosNotaECliente.ToString());
        }

        /// <summary>
        /// Takes the MIN of each flag across the note's items. The "+ 0" turns each flag into a
        /// number so MIN can be applied. The result is true only when every item withholds that
        /// tax: a single item with 0 makes the whole note not withhold it.
        /// </summary>
        private RetencaoImpostosDadosServicos BuscarDadosServicos(int codigoLancamento)
        {
            var sqlDadosServicos = new StringBuilder();
            sqlDadosServicos.Append(" SELECT MIN(X_RETEM_COFINS + 0) as RetemCofins, MIN(X_RETEM_CSSL + 0) as RetemCsll, MIN(X_RETEM_INSS + 0) as RetemInss,  ");
            sqlDadosServicos.Append(" MIN(X_RETEM_IRRF + 0) as RetemIrrf, MIN(X_RETEM_PIS + 0) as RetemPis ");
            sqlDadosServicos.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS NOTAS_FATURAMENTO_SERVICOS ");
            sqlDadosServicos.Append(" INNER JOIN TBL_MATERIAIS SERVICOS ON NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO = SERVICOS.CD_MATERIAL ");
            sqlDadosServicos.Append(" WHERE NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = " + codigoLancamento);
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosDadosServicos>(sqlDadosServicos.ToString());
        }

        /// <summary>
        /// Sums each tax over all items of the note. The retained PIS and COFINS columns are also
        /// summed, so they can later be preferred over the calculated values through
        /// RetornarValorNaoZerado.
        /// </summary>
        private RetencaoImpostosValoresServico BuscarValoresServicos(int codigoLancamento)
        {
            var sqlValoresServicos = new StringBuilder();
            sqlValoresServicos.Append(" SELECT SUM(NOTAS_FATURAMENTO_SERVICOS.VL_COFINS) as Cofins, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_CSLL) as Csll, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_INSS) as Inss, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_IRRF) as Irrf, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_PIS) as Pis, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO) as PisRetido, ");
            sqlValoresServicos.Append(" SUM(NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO) as CofinsRetido ");
            sqlValoresServicos.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS NOTAS_FATURAMENTO_SERVICOS ");
            sqlValoresServicos.Append(" INNER JOIN TBL_MATERIAIS SERVICOS ON NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO = SERVICOS.CD_MATERIAL ");
            sqlValoresServicos.Append(" WHERE NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = " + codigoLancamento);
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosValoresServico>(sqlValoresServicos.ToString());
        }

        /// <summary>
        /// Reads the rates from one item only, the one with the highest CD_ITEM. These rates are
        /// used only to fill the rate columns of the cumulative row.
        /// </summary>
        private RetencaoImpostosAliquotasServico BuscarAliquotasServicos(int codigoLancamento)
        {
            var sqlValoresServicos = new StringBuilder();
            sqlValoresServicos.Append(" SELECT AL_PIS as Pis, AL_COFINS as Cofins, AL_CSLL as Csll, AL_INSS as Inss, AL_IRRF as Irrf ");
            sqlValoresServicos.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS ");
            sqlValoresServicos.Append(string.Format(" WHERE CD_LANCAMENTO = {0} ", codigoLancamento));
            sqlValoresServicos.Append(string.Format(" AND CD_ITEM = ( SELECT MAX(CD_ITEM) FROM TBL_NOTAS_FATURAMENTO_SERVICOS WHERE CD_LANCAMENTO = {0} )", codigoLancamento));
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosAliquotasServico>(sqlValoresServicos.ToString());
        }

        /// <summary>
        /// Reads the company's two switches. One decides whether PIS, COFINS, CSLL and INSS are
        /// accumulated; the other decides whether IRRF is accumulated.
        /// </summary>
        private RetencaoImpostosRegraCumulativa BuscarRegrasCumulativasImpostosEmpresa(int codigoEmpresa)
        {
            var sqlRegrasCumulativasImpostosEmpresa = new StringBuilder();
            sqlRegrasCumulativasImpostosEmpresa.Append(" SELECT X_REGRA_PIS_COFINS_CSLL_CUMULATIVA as AcumulaPisCofinsCsllInss, X_REGRA_IRRF_CUMULATIVA as AcumulaIrrf ");
            sqlRegrasCumulativasImpostosEmpresa.Append(" FROM TBL_IMPOSTOS ");
            sqlRegrasCumulativasImpostosEmpresa.Append(string.Format(" WHERE CD_EMPRESA = {0} ", codigoEmpresa));
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosRegraCumulativa>(sqlRegrasCumulativasImpostosEmpresa.ToString());
        }


        /// <summary>
        /// Monthly periods are summed here in SQL. Any other period asks the daily accumulator,
        /// which has to exist by then.
        /// </summary>
        private DadosValoresImpostosAcumulativos BuscarValoresAcumulados(DateTime dataEmissao, string cpfCnpjCliente)
        {
            if (_imposto.PeriodoCumulativo == PeriodoCumulativo.Mensal)
            {
                return BuscarValoresPisCofinsCsllInssAcumulados(dataEmissao, cpfCnpjCliente);
            }
            else
            {
                return _servicoAcumulacaoDiaria.CalcularValoresAcumulados();
            }
        }

        /// <summary>
        /// Builds the accumulated values the thresholds are compared against. When a switch is off,
        /// the matching accumulated values are zero, so only the current note counts toward the
        /// minimum. IRRF is set after the other values, so it always replaces whatever ValorIrrf
        /// the first step returned.
        /// </summary>
        private DadosValoresImpostosAcumulativos CalcularValoresAcumulados(int codigoEmpresa, DateTime dataEmissao, string cpfCnpjCliente,
                                                                           bool acumulaPisCofinsCsllInss, bool acumulaIrrf)
        {
            DadosValoresImpostosAcumulativos valoresAcumulados;

            if (acumulaPisCofinsCsllInss)
            {
                valoresAcumulados = BuscarValoresAcumulados(dataEmissao, cpfCnpjCliente);
            }
            else
            {
                valoresAcumulados = new DadosValoresImpostosAcumulativos()
                {
                    ValorPis = 0,
                    ValorCofins = 0,
                    ValorCsll = 0,
                    ValorInss = 0,
                    ValorSomatorio = 0
                };
            }

            if (acumulaIrrf)
            {
                // IRRF uses its own query, which adds a company filter and matches the exact
                // emission date and time instead of a month range.
                valoresAcumulados.ValorIrrf = BuscarValorIrrfAcumulado(codigoEmpresa, dataEmissao, cpfCnpjCliente);
            }
            else
            {
                valoresAcumulados.ValorIrrf = 0;
            }
            return valoresAcumulados;
        }

        private DadosValoresImpostosAcumulativos BuscarValoresPisCofinsCsllInssAcumulados(DateTime dataEmissao, string cpfCnpjCliente)
        {
            // Builds yyyyMMdd literals for day 01 and for the last day of the emission month,
            // taken from DaysInMonth (28 to 31). For month 04, the range ends at day 30. BETWEEN
            // includes both ends.
            string primeiroDiaMes = dataEmissao.Year.ToString() + dataEmissao.Month.ToString("00") + "01";
            string ultimoDiaMes = dataEmissao.Year.ToString() + dataEmissao.Month.ToString("00") + DateTime.DaysInMonth(dataEmissao.Year, dataEmissao.Month);

            var sqlPisCofinsCsllInss = new StringBuilder();
            sqlPisCofinsCsllInss.Append(" SELECT SUM(VL_COFINS) as ValorCofins, SUM(VL_CSLL) as ValorCsll, SUM(VL_INSS) as ValorInss, SUM(VL_PIS) as ValorPis, SUM(VL_SOMATORIO_PIS_COFINS_CSLL) as ValorSomatorio ");
            sqlPisCofinsCsllInss.Append(" FROM TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO ");
            // Matches rows on the first eight characters of the cleaned document on both sides, so
            // every document sharing those eight characters is summed together. Single quotes in
            // the client document are doubled so they stay inside the SQL literal.
            sqlPisCofinsCsllInss.Append(" WHERE DT_PERIODO BETWEEN '" + primeiroDiaMes + "' AND '" + ultimoDiaMes + "' AND SUBSTRING(dbo.LIMPAR_CNPJ_ALFANUMERICO(NR_CPFCNPJ), 1, 8) = SUBSTRING('" + cpfCnpjCliente?.Replace("'", "''") + "', 1, 8) ");

            return _repositorioBase.BuscarPorQuery<DadosValoresImpostosAcumulativos>(sqlPisCofinsCsllInss.ToString());
        }
        /// <summary>
        /// Returns the IRRF already recorded for rows whose DT_PERIODO equals the emission date and
        /// time, for the same document prefix and company. ISNULL turns an empty match into 0.
        /// </summary>
        private decimal BuscarValorIrrfAcumulado(int codigoEmpresa, DateTime dataEmissao, string cpfCnpjCliente)
        {
            var buscarValorIrrfAcumulado = new StringBuilder(460);

            buscarValorIrrfAcumulado.AppendLine("SELECT ISNULL(SUM(TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_IRRF), 0) as Irrf  ");
            buscarValorIrrfAcumulado.AppendLine("FROM TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO ");
            buscarValorIrrfAcumulado.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO on TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.CD_LANCAMENTO");
            // The date is written with its time part, so only rows stored with the same timestamp
            // match.
            buscarValorIrrfAcumulado.AppendLine("WHERE  DT_PERIODO  = '" + dataEmissao.ToString("yyyyMMdd HH:mm:ss") + "' AND ");
            buscarValorIrrfAcumulado.AppendLine("       SUBSTRING(dbo.LIMPAR_CNPJ_ALFANUMERICO(NR_CPFCNPJ), 1, 8) = SUBSTRING('" + cpfCnpjCliente?.Replace("'", "''") + "', 1, 8)  AND");
            buscarValorIrrfAcumulado.AppendLine(string.Format("       CD_EMPRESA = {0}", codigoEmpresa));

            return _repositorioBase.BuscarPorQuery<decimal>(buscarValorIrrfAcumulado.ToString());
        }

        /// <summary>
        /// Public-entity clients get every minimum set to zero, so any positive tax clears its
        /// threshold.
        /// </summary>
        private RetencaoImpostosValoresMinimosRetencao BuscarValoresMinimosRetencao(int codigoEmpresa, int codigoLancamento, bool entidadePublica)
        {
            if (entidadePublica == true)
            {
                return new RetencaoImpostosValoresMinimosRetencao()
                {
                    Inss = 0,
                    Irrf = 0,
                    PisCofinsCsll = 0
                };
            }

            // Starts from the company minimums and replaces each one with the service-registration
            // minimum when that value is positive. For example, a company IRRF minimum of 10 with
            // a service minimum of 5 gives 5. A service minimum of 0 leaves 10 in place.
            var valoresMinimosRetencaoImpostoEmpresa = BuscarValoresMinimosRetencaoDosImpostosEmpresa(codigoEmpresa);
            var valoresMinimosRetencaoCadastroServico = BuscarValoresMinimosRetencaoDoCadastroServico(codigoLancamento);

            if (valoresMinimosRetencaoCadastroServico.Inss > 0)
            {
                valoresMinimosRetencaoImpostoEmpresa.Inss = valoresMinimosRetencaoCadastroServico.Inss;
            }

            if (valoresMinimosRetencaoCadastroServico.Irrf > 0)
            {
                valoresMinimosRetencaoImpostoEmpresa.Irrf = valoresMinimosRetencaoCadastroServico.Irrf;
            }

            if (valoresMinimosRetencaoCadastroServico.PisCofinsCsll > 0)
            {
                valoresMinimosRetencaoImpostoEmpresa.PisCofinsCsll = valoresMinimosRetencaoCadastroServico.PisCofinsCsll;
            }

            return valoresMinimosRetencaoImpostoEmpresa;
        }

        private RetencaoImpostosValoresMinimosRetencao BuscarValoresMinimosRetencaoDosImpostosEmpresa(int codigoEmpresa)
        {
            var sqlValoresMinimosRetencao = new StringBuilder();
            sqlValoresMinimosRetencao.Append(" SELECT VL_MINIMO_RETENCAO_INSS as Inss, VL_MINIMO_RETENCAO_IRRF as Irrf, VL_MINIMO_RETENCAO_PIS_COFINS_CSLL as PisCofinsCsll ");
            sqlValoresMinimosRetencao.Append(" FROM TBL_IMPOSTOS ");
            sqlValoresMinimosRetencao.Append(string.Format(" WHERE CD_EMPRESA = {0} ", codigoEmpresa));
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosValoresMinimosRetencao>(sqlValoresMinimosRetencao.ToString());
        }

        /// <summary>
        /// Takes the lowest minimum among the note's items for each tax, so the item with the
        /// smallest registered minimum decides. The PIS/COFINS/CSLL minimum is read from the
        /// VL_PIS_COFINS_CSLL_RETIDO column of the materials table.
        /// </summary>
        private RetencaoImpostosValoresMinimosRetencao BuscarValoresMinimosRetencaoDoCadastroServico(int codigoLancamento)
        {
            var sqlValoresMinimosRetencao = new StringBuilder();
            sqlValoresMinimosRetencao.Append(" SELECT MIN(MATERIAL.VL_MINIMO_RETENCAO_INSS) as Inss, MIN(MATERIAL.VL_MINIMO_RETENCAO_IRRF) as Irrf, MIN(MATERIAL.VL_PIS_COFINS_CSLL_RETIDO) as PisCofinsCsll ");
            sqlValoresMinimosRetencao.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS SERVICO ");
            sqlValoresMinimosRetencao.Append(" INNER JOIN TBL_MATERIAIS MATERIAL ON MATERIAL.CD_MATERIAL = SERVICO.CD_SERVICO ");
            sqlValoresMinimosRetencao.Append(string.Format(" WHERE SERVICO.CD_LANCAMENTO = {0} ", codigoLancamento));
            return _repositorioBase.BuscarPorQuery<RetencaoImpostosValoresMinimosRetencao>(sqlValoresMinimosRetencao.ToString());
        }

        /// <summary>
        /// Loads each item's code and total. AtualizarImpostosRetidosServicos fills in the retained
        /// shares on these objects.
        /// </summary>
        private List<RetencaoImpostosServicos> BuscarServicos(int codigoLancamento)
        {
            var sqlBuscarServicos = new StringBuilder();
            sqlBuscarServicos.Append(" SELECT CD_ITEM as CodigoServico, VL_TOTAL as ValorTotal ");
            sqlBuscarServicos.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS ");
            sqlBuscarServicos.Append(string.Format(" WHERE CD_LANCAMENTO = {0} ", codigoLancamento));

            return _repositorioBase.BuscarTodosPorQuery<RetencaoImpostosServicos>(sqlBuscarServicos.ToString()).ToList();
        }

        /// <summary>
        /// Nothing is withheld when the note has no INSS. If the accumulated amount already meets
        /// the minimum, only this note's INSS is withheld. Otherwise, if the note plus the
        /// accumulated amount reaches it, both are withheld together. Example with a minimum of 10:
        /// accumulated 12 and note 5 gives 5; accumulated 6 and note 5 gives 11; accumulated 2 and
        /// note 5 gives 0.
        /// </summary>
        private decimal RetornarValorInssReter(decimal valorInssServico, decimal valoreInssAcumulado, decimal valorInssMinimoRetencao)
        {
            if (valorInssServico > 0)
            {
                if (valoreInssAcumulado >= valorInssMinimoRetencao)
                {
                    return valorInssServico;
                }

                if ((valorInssServico + valoreInssAcumulado) >= valorInssMinimoRetencao)
                {
                    return valorInssServico + valoreInssAcumulado;
                }
            }
            return 0;
        }

        /// <summary>
        /// Unlike the other taxes, the first branch also needs a positive accumulated amount. With
        /// accumulated 0 and minimum 0, the else branch returns the note's IRRF plus 0. If the
        /// accumulated amount meets the minimum but the note's IRRF is 0, the result is 0 and the
        /// else branch is not tried. Example with minimum 10: accumulated 4 and note 7 gives 11.
        /// </summary>
        private decimal RetornarValorIrrfReter(decimal valorIrrfServico, decimal valorIrrfAcumulado, decimal valorIrrfMinimoRetencao)
        {
            if (valorIrrfAcumulado > 0 && valorIrrfAcumulado >= valorIrrfMinimoRetencao)
            {
                if (valorIrrfServico > 0)
                {
                    return valorIrrfServico;
                }
            }
            else if ((valorIrrfServico > 0) && (valorIrrfServico + valorIrrfAcumulado) >= valorIrrfMinimoRetencao)
            {
                return valorIrrfServico + valorIrrfAcumulado;
            }
            return 0;
        }

        /// <summary>
        /// Same rule as INSS, applied to PIS alone. The caller passes the shared PIS/COFINS/CSLL
        /// minimum.
        /// </summary>
        private decimal RetornarValorPisReterIndividual(decimal valorPisServico, decimal valorPisAcumulado, decimal valorPisMinimoRetencao)
        {
            if (valorPisServico > 0)
            {
                if (valorPisAcumulado >= valorPisMinimoRetencao)
                {
                    return valorPisServico;
                }

                if ((valorPisServico + valorPisAcumulado) >= valorPisMinimoRetencao)
                {
                    return valorPisServico + valorPisAcumulado;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same rule as INSS, applied to COFINS alone against the shared PIS/COFINS/CSLL minimum.
        /// </summary>
        private decimal RetornarValorCofinsReterIndividual(decimal valorCofinsServico, decimal valorCofinsAcumulado, decimal valorCofinsMinimoRetencao)
        {
            if (valorCofinsServico > 0)
            {
                if (valorCofinsAcumulado >= valorCofinsMinimoRetencao)
                {
                    return valorCofinsServico;
                }

                if ((valorCofinsServico + valorCofinsAcumulado) >= valorCofinsMinimoRetencao)
                {
                    return valorCofinsServico + valorCofinsAcumulado;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same rule as INSS, applied to CSLL alone against the shared PIS/COFINS/CSLL minimum.
        /// </summary>
        private decimal RetornarValorCsllReterIndividual(decimal valorCsllServico, decimal valorCsllAcumulado, decimal valorCsllMinimoRetencao)
        {
            if (valorCsllServico > 0)
            {
                if (valorCsllAcumulado >= valorCsllMinimoRetencao)
                {
                    return valorCsllServico;
                }

                if ((valorCsllServico + valorCsllAcumulado) >= valorCsllMinimoRetencao)
                {
                    return valorCsllServico + valorCsllAcumulado;
                }
            }
            return 0;
        }

        /// <summary>
        /// Tests the three taxes as one sum against a single minimum. The result is an anonymous
        /// object returned as dynamic, and the caller reads it by the names pis, cofins, csll and
        /// somatorioPisCofinsCsll, so those names must match on both sides.
        /// </summary>
        private dynamic RetornarValorPisCofinsCsllReterAgrupado(decimal somatorioPisCofinsCsllServicos,
                                                                                   RetencaoImpostosValoresServico valoresServicos,
                                                                                   DadosValoresImpostosAcumulativos valoresAcumulados,
                                                                                   decimal valorPisCofinsCsllMinimoRetencao)
        {
            decimal valorPisReter = 0;
            decimal valorCofinsReter = 0;
            decimal valorCsllReter = 0;
            decimal valorPisCofinsCsllReter = 0;

            if (somatorioPisCofinsCsllServicos > 0)
            {
                // The accumulated sum already meets the minimum, so only this note's values are
                // withheld, with the retained PIS and COFINS preferred when they are non-zero.
                if (valoresAcumulados.ValorSomatorio >= valorPisCofinsCsllMinimoRetencao)
                {
                    valorPisReter = RetornarValorNaoZerado(valoresServicos.PisRetido, valoresServicos.Pis);
                    valorCofinsReter = RetornarValorNaoZerado(valoresServicos.CofinsRetido, valoresServicos.Cofins);
                    valorCsllReter = valoresServicos.Csll;
                }
                else if ((somatorioPisCofinsCsllServicos + valoresAcumulados.ValorSomatorio) >= valorPisCofinsCsllMinimoRetencao)
                {
                    valorPisReter = valoresServicos.Pis + valoresAcumulados.ValorPis;
                    valorCofinsReter = valoresServicos.Cofins + valoresAcumulados.ValorCofins;
                    valorCsllReter = valoresServicos.Csll + valoresAcumulados.ValorCsll;
                }

                valorPisCofinsCsllReter = valorPisReter + valorCofinsReter + valorCsllReter;
            }

            return new
            {
                pis = valorPisReter,
                cofins = valorCofinsReter,
                csll = valorCsllReter,
                somatorioPisCofinsCsll = valorPisCofinsCsllReter
            };
        }

        /// <summary>
        /// Writes the note's row to the cumulative table with INSERT ... SELECT from the note.
        /// Client, note code, emission date and the three note totals come from
        /// TBL_NOTAS_FATURAMENTO. The values written here are the ones the monthly and IRRF queries
        /// sum for later notes. The order of the values must match the column list.
        /// </summary>
        private void InserirValoresAcumulado(int codigoLancamento, decimal somatorioPisCofinsCsllServicos, decimal valorPisCofinsCsllAcumulado,
                                                                  RetencaoImpostosDadosNotaECliente dadosNotaECliente, RetencaoImpostosValoresServico valoresServicos,
                                                                  RetencaoImpostosAliquotasServico aliquotasServicos)
        {
            var inserirValoresBaseAcumuladoNF = new StringBuilder();

            inserirValoresBaseAcumuladoNF.Append(" INSERT INTO TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO ");
            inserirValoresBaseAcumuladoNF.Append(" ( AL_COFINS, AL_CSLL, AL_INSS, AL_IRRF, AL_PIS, CD_ENTIDADE, CD_LANCAMENTO, DT_PERIODO, NR_CPFCNPJ, VL_ACUMULADO, VL_COFINS, VL_CSLL, VL_INSS, ");
            inserirValoresBaseAcumuladoNF.Append(" VL_IRRF, VL_PIS, VL_SOMATORIO_PIS_COFINS_CSLL, VL_TOTAL_MATERIAIS_NF, VL_TOTAL_NF, VL_TOTAL_SERVICOS_NF ) ");
            inserirValoresBaseAcumuladoNF.Append(" SELECT ");
            // A rate is stored only when the matching tax value is positive; otherwise 0 is
            // written. Replace swaps a comma decimal separator for a dot so SQL reads the number
            // correctly under such cultures.
            inserirValoresBaseAcumuladoNF.Append(" " + (valoresServicos.Cofins > 0 ? aliquotasServicos.Cofins.ToString().Replace(",", ".") : "0") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + (valoresServicos.Csll > 0 ? aliquotasServicos.Csll.ToString().Replace(",", ".") : "0") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + (valoresServicos.Inss > 0 ? aliquotasServicos.Inss.ToString().Replace(",", ".") : "0") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + (valoresServicos.Irrf > 0 ? aliquotasServicos.Irrf.ToString().Replace(",", ".") : "0") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + (valoresServicos.Pis > 0 ? aliquotasServicos.Pis.ToString().Replace(",", ".") : "0") + ", ");

            inserirValoresBaseAcumuladoNF.Append(" CD_CLIENTE, CD_LANCAMENTO, DT_EMISSAO, ");
            inserirValoresBaseAcumuladoNF.Append(" '" + dadosNotaECliente.CpfCnpjCliente?.Replace("'", "''") + "', ");
            // VL_ACUMULADO receives the PIS/COFINS/CSLL amount chosen to withhold.
            // VL_SOMATORIO_PIS_COFINS_CSLL further down receives this note's own sum.
            inserirValoresBaseAcumuladoNF.Append(" " + valorPisCofinsCsllAcumulado.ToString().Replace(",", ".") + ", ");

            inserirValoresBaseAcumuladoNF.Append(" " + valoresServicos.Cofins.ToString().Replace(",", ".") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + valoresServicos.Csll.ToString().Replace(",", ".") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + valoresServicos.Inss.ToString().Replace(",", ".") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + valoresServicos.Irrf.ToString().Replace(",", ".") + ", ");
            inserirValoresBaseAcumuladoNF.Append(" " + valoresServicos.Pis.ToString().Replace(",", ".") + ", ");

            inserirValoresBaseAcumuladoNF.Append(" " + somatorioPisCofinsCsllServicos.ToString().Replace(",", ".") + ", ");
            // DT_EMISSAO fills DT_PERIODO, which is the column the accumulation filters compare
            // dates against.
            inserirValoresBaseAcumuladoNF.Append(" VL_PRODUTOS, VL_TOTAL, VL_SERVICOS ");
            inserirValoresBaseAcumuladoNF.Append(" FROM TBL_NOTAS_FATURAMENTO WITH (NOLOCK) ");
            inserirValoresBaseAcumuladoNF.Append(string.Format(" WHERE CD_LANCAMENTO = {0} ", codigoLancamento));
            _repositorioBase.Inserir(inserirValoresBaseAcumuladoNF.ToString());
        }

        /// <summary>
        /// Splits each amount to withhold across the items in proportion to each item's share of
        /// the note's services value. For example, items of 60 and 40 on a note of 100 with IRRF 15
        /// get 9 and 6. Writing zeros through this method resets every item's retained columns.
        /// </summary>
        private void AtualizarImpostosRetidosServicos(int codigoLancamento, decimal valorTotalServicos, decimal valorInssReter, decimal valorIrrfReter,
                                                      decimal valorPisReter, decimal valorCofinsReter, decimal valorCsllReter)
        {
            var servicos = BuscarServicos(codigoLancamento);
            foreach (var servico in servicos)
            {
                var quociente = servico.ValorTotal / valorTotalServicos;
                servico.CofinsRetido = valorCofinsReter * quociente;
                servico.CsllRetido = valorCsllReter * quociente;
                servico.InssRetido = valorInssReter * quociente;
                servico.IrrfRetido = valorIrrfReter * quociente;
                servico.PisRetido = valorPisReter * quociente;
            }

            var sumCofinsRetido = servicos.Sum(x => x.CofinsRetido);
            var sumCsllRetido = servicos.Sum(x => x.CsllRetido);
            var sumInssRetido = servicos.Sum(x => x.InssRetido);
            var sumIrrfRetido = servicos.Sum(x => x.IrrfRetido);
            var sumPisRetido = servicos.Sum(x => x.PisRetido);

            // Any gap between the target and the sum of the shares, from decimal rounding or from
            // item totals that do not add up to the note value, goes to the first item holding the
            // largest share. For example, 10 split over three equal items leaves a tiny remainder
            // that is added to the first one, so the shares add up to the target.
            if (valorCofinsReter > 0 && sumCofinsRetido != valorCofinsReter)
            {
                var maiorServico = servicos.FirstOrDefault(x => x.CofinsRetido == servicos.Max(y => y.CofinsRetido));
                maiorServico.CofinsRetido += (valorCofinsReter - sumCofinsRetido);
            }

            if (valorCsllReter > 0 && sumCsllRetido != valorCsllReter)
            {
                var maiorServico = servicos.FirstOrDefault(x => x.CsllRetido == servicos.Max(y => y.CsllRetido));
                maiorServico.CsllRetido += (valorCsllReter - sumCsllRetido);
            }

            if (valorInssReter > 0 && sumInssRetido != valorInssReter)
            {
                var maiorServico = servicos.FirstOrDefault(x => x.InssRetido == servicos.Max(y => y.InssRetido));
                maiorServico.InssRetido += (valorInssReter - sumInssRetido);
            }

            if (valorIrrfReter > 0 && sumIrrfRetido != valorIrrfReter)
            {
                var maiorServico = servicos.FirstOrDefault(x => x.IrrfRetido == servicos.Max(y => y.IrrfRetido));
                maiorServico.IrrfRetido += (valorIrrfReter - sumIrrfRetido);
            }

            if (valorPisReter > 0 && sumPisRetido != valorPisReter)
            {
                var maiorServico = servicos.FirstOrDefault(x => x.PisRetido == servicos.Max(y => y.PisRetido));
                maiorServico.PisRetido += (valorPisReter - sumPisRetido);
            }

            AtualizarListaServicos(codigoLancamento, servicos);
        }

        /// <summary>
        /// Runs one UPDATE per item, keyed by note and CD_ITEM, with a dot decimal separator as in
        /// the insert.
        /// </summary>
        private void AtualizarListaServicos(int codigoLancamento, List<RetencaoImpostosServicos> servicos)
        {
            foreach (var servico in servicos)
            {
                var sqlAtualizarServicos = new StringBuilder();
                sqlAtualizarServicos.Append(" UPDATE TBL_NOTAS_FATURAMENTO_SERVICOS SET ");
                sqlAtualizarServicos.Append(" VL_COFINS_RETIDO = " + servico.CofinsRetido.ToString().Replace(",", ".") + ", ");
                sqlAtualizarServicos.Append(" VL_CSLL_RETIDO = " + servico.CsllRetido.ToString().Replace(",", ".") + ", ");
                sqlAtualizarServicos.Append(" VL_INSS_RETIDO = " + servico.InssRetido.ToString().Replace(",", ".") + ", ");
                sqlAtualizarServicos.Append(" VL_IRRF_RETIDO = " + servico.IrrfRetido.ToString().Replace(",", ".") + ", ");
                sqlAtualizarServicos.Append(" VL_PIS_RETIDO = " + servico.PisRetido.ToString().Replace(",", ".") + " ");
                sqlAtualizarServicos.Append(" FROM TBL_NOTAS_FATURAMENTO_SERVICOS ");
                sqlAtualizarServicos.Append(string.Format(" WHERE CD_LANCAMENTO = {0} AND CD_ITEM = {1} ", codigoLancamento, servico.CodigoServico));
                _repositorioBase.Query(sqlAtualizarServicos.ToString());
            }
        }

        /// <summary>
        /// Must run after the item updates because it reads the retained columns written there. The
        /// discount includes ISS and the five withheld taxes only when the client has
        /// DescontaRetencaoTotalNF set; otherwise it is 0. The PIS/COFINS/CSLL total is always
        /// recomputed.
        /// </summary>
        private void AtualizarDescontoRetencaoServicos(int codigoLancamento, RetencaoImpostosDadosNotaECliente dadosNotaECliente)
        {
            var atualizarValorDescontoRetencao = new StringBuilder();
            atualizarValorDescontoRetencao.Append(" UPDATE TBL_NOTAS_FATURAMENTO_SERVICOS SET ");
            atualizarValorDescontoRetencao.Append(" VL_DESCONTO_RETENCOES = ( " + (dadosNotaECliente.DescontaRetencaoTotalNF ? " VL_ISS_RETIDO + VL_COFINS_RETIDO + VL_CSLL_RETIDO + VL_INSS_RETIDO + VL_IRRF_RETIDO + VL_PIS_RETIDO " : " 0 ") + " ), ");
            atualizarValorDescontoRetencao.Append(" VL_PIS_COFINS_CSLL_RETIDO = (VL_COFINS_RETIDO + VL_CSLL_RETIDO + VL_PIS_RETIDO) ");
            atualizarValorDescontoRetencao.Append(string.Format(" WHERE CD_LANCAMENTO = {0} ", codigoLancamento));
            _repositorioBase.Query(atualizarValorDescontoRetencao.ToString());
        }

        /// <summary>
        /// Runs the note-totalling procedure last, so it sees the updated item values.
        /// </summary>
        private void ExecutarProcedureTotalNotaFaturamento(int codigoLancamento)
        {
            _repositorioBase.Query(String.Format("EXEC SP_TOTAL_NOTAS_FATURAMENTO {0}", codigoLancamento));
        }

        public void ReterImpostosCumulativosSobreServicos(int codigoLancamento)
        {
            // Must come first, so this note's previous row does not count in the accumulated sums
            // read below.
            ExcluirImpostosAcumuladosNota(codigoLancamento);

            var dadosNotaECliente = BuscarDadosNotaECliente(codigoLancamento);
            var dadosServicos = BuscarDadosServicos(codigoLancamento);

            var valoresServicos = BuscarValoresServicos(codigoLancamento);

            if (_imposto.PeriodoCumulativo == PeriodoCumulativo.Diario)
            {
                // Created before CalcularValoresAcumulados, which reaches the daily accumulator
                // through BuscarValoresAcumulados.
                _servicoAcumulacaoDiaria = new RetencaoImpostosAcumulativosDiarioServico(_repositorioBase, codigoLancamento, dadosNotaECliente.CpfCnpjCliente);
            }

            // Each tax is kept only when both the client and all services withhold it. For PIS and
            // COFINS, the retained sum wins when it is non-zero. For example, PisRetido 0 and Pis
            // 6.5 give 6.5.
            valoresServicos.Cofins = dadosNotaECliente.RetemCofinsCliente && dadosServicos.RetemCofins ? RetornarValorNaoZerado(valoresServicos.CofinsRetido, valoresServicos.Cofins) : 0;
            valoresServicos.Csll = dadosNotaECliente.RetemCsllCliente && dadosServicos.RetemCsll ? valoresServicos.Csll : 0;
            valoresServicos.Inss = dadosNotaECliente.RetemInssCliente && dadosServicos.RetemInss ? valoresServicos.Inss : 0;
            valoresServicos.Irrf = dadosNotaECliente.RetemIrrfCliente && dadosServicos.RetemIrrf ? valoresServicos.Irrf : 0;
            valoresServicos.Pis = dadosNotaECliente.RetemPisCliente && dadosServicos.RetemPis ? RetornarValorNaoZerado(valoresServicos.PisRetido, valoresServicos.Pis) : 0;
            // This sum is compared with the grouped minimum and is also stored in the cumulative
            // row.
            var somatorioPisCofinsCsllServicos = valoresServicos.Pis + valoresServicos.Cofins + valoresServicos.Csll;

            // With nothing to withhold, the rest is skipped: no cumulative row is written after
            // the delete, the items are not changed and the procedure does not run.
            if (valoresServicos.Inss > 0 || valoresServicos.Irrf > 0 || somatorioPisCofinsCsllServicos > 0)
            {
                var aliquotasServicos = BuscarAliquotasServicos(codigoLancamento);
                var regraImpostos = BuscarRegrasCumulativasImpostosEmpresa(dadosNotaECliente.CodigoEmpresa);
                var valoresAcumulados = CalcularValoresAcumulados(dadosNotaECliente.CodigoEmpresa, dadosNotaECliente.DataEmissaoNota, dadosNotaECliente.CpfCnpjCliente,
                                                                  regraImpostos.AcumulaPisCofinsCsllInss, regraImpostos.AcumulaIrrf);
                var valoresMinimosRetencao = BuscarValoresMinimosRetencao(dadosNotaECliente.CodigoEmpresa, codigoLancamento, dadosNotaECliente.EntidadePublica);

                var valorInssReter = RetornarValorInssReter(valoresServicos.Inss, valoresAcumulados.ValorInss, valoresMinimosRetencao.Inss);
                var valorIrrfReter = RetornarValorIrrfReter(valoresServicos.Irrf, valoresAcumulados.ValorIrrf, valoresMinimosRetencao.Irrf);

                var valorPisReter = default(decimal);
                var valorCofinsReter = default(decimal);
                var valorCsllReter = default(decimal);
                var valorPisCofinsCsllReter = default(decimal);

                // Chooses per-tax thresholds when any flag is off, or the grouped threshold when
                // all are on.
                if (RetemPisCofinsCsllIndividualmente(dadosNotaECliente, dadosServicos))
                {
                    valorPisReter = RetornarValorPisReterIndividual(valoresServicos.Pis, valoresAcumulados.ValorPis, valoresMinimosRetencao.PisCofinsCsll);
                    valorCofinsReter = RetornarValorCofinsReterIndividual(valoresServicos.Cofins, valoresAcumulados.ValorCofins, valoresMinimosRetencao.PisCofinsCsll);
                    valorCsllReter = RetornarValorCsllReterIndividual(valoresServicos.Csll, valoresAcumulados.ValorCsll, valoresMinimosRetencao.PisCofinsCsll);
                    valorPisCofinsCsllReter = valorPisReter + valorCofinsReter + valorCsllReter;
                }
                else
                {
                    var valoresAgrupadosPisCofinsCsll = RetornarValorPisCofinsCsllReterAgrupado(somatorioPisCofinsCsllServicos, valoresServicos, valoresAcumulados, valoresMinimosRetencao.PisCofinsCsll);
                    valorPisReter = valoresAgrupadosPisCofinsCsll.pis;
                    valorCofinsReter = valoresAgrupadosPisCofinsCsll.cofins;
                    valorCsllReter = valoresAgrupadosPisCofinsCsll.csll;
                    valorPisCofinsCsllReter = valoresAgrupadosPisCofinsCsll.somatorioPisCofinsCsll;
                }

                var valorTotalReter = valorInssReter + valorIrrfReter + valorPisReter + valorCofinsReter + valorCsllReter;

                // The row is inserted even when nothing is withheld, so this note's values still
                // count toward the minimum for later notes.
                InserirValoresAcumulado(codigoLancamento, somatorioPisCofinsCsllServicos, valorPisCofinsCsllReter, dadosNotaECliente, valoresServicos, aliquotasServicos);

                // When the total is zero, zeros are sent so every item's retained columns are
                // cleared rather than left at earlier values.
                if (valorTotalReter > 0)
                {
                    AtualizarImpostosRetidosServicos(codigoLancamento, dadosNotaECliente.ValorServicosNota, valorInssReter, valorIrrfReter, valorPisReter, valorCofinsReter, valorCsllReter);
                }
                else
                {
                    AtualizarImpostosRetidosServicos(codigoLancamento, dadosNotaECliente.ValorServicosNota, 0, 0, 0, 0, 0);
                }

                AtualizarDescontoRetencaoServicos(codigoLancamento, dadosNotaECliente);

                ExecutarProcedureTotalNotaFaturamento(codigoLancamento);
            }
        }
    }
}
