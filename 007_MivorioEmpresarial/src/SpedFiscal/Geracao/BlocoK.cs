/*
 * Builds the pipe-delimited text of SPED Fiscal Block K records for one company, branch and
 * period: stock corrections (K280), joint production by production order (K290 with K291 and K292
 * children), and joint production by third parties (K300 with K301 and K302 children). The
 * constructor creates one BlocoKServico for those parameters, and each public method pulls its
 * rows from that service, writes one line per row, and returns all the lines as one string. Each
 * method also adds to per-register counters on the instance, which QuantidadeTotalRegistros sums;
 * nothing here resets them, so calling a method again adds to them again.
 */
using System;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using BlocoKServico = Mivorio.Empresarial.Servico.SpedFiscal.BlocoK;

namespace Mivorio.Empresarial.SpedFiscal.Geracao
{
    public class BlocoK
    {
        private const string Separador = "|";

        #region [ PROPRIEDADES ]

        public int QuantidadeRegistrosK260 { get; private set; }

        public int QuantidadeRegistrosK265 { get; private set; }

        public int QuantidadeRegistrosK280 { get; private set; }

        public int QuantidadeRegistrosK290 { get; private set; }

        public int QuantidadeRegistrosK291 { get; private set; }

        public int QuantidadeRegistrosK292 { get; private set; }

        public int QuantidadeRegistrosK300 { get; private set; }

        public int QuantidadeRegistrosK301 { get; private set; }

        public int QuantidadeRegistrosK302 { get; private set; }

        /// <summary>
        /// Sum of the nine counters, meaningful only after the generating methods have run; for
        /// example 3 K280 lines plus 2 K290 lines with 4 K291 children gives 9.
        /// </summary>
        public int QuantidadeTotalRegistros
        {
            get
            {
                return QuantidadeRegistrosK260 + QuantidadeRegistrosK265 +
                    QuantidadeRegistrosK280 + QuantidadeRegistrosK290 +
                    QuantidadeRegistrosK291 + QuantidadeRegistrosK292 +
                    QuantidadeRegistrosK300 + QuantidadeRegistrosK301 +
                    QuantidadeRegistrosK302;
            }
        }

        #endregion [ PROPRIEDADES ]

        private int CodigoEmpresa;

        private int CodigoFilial;

        private DateTime DataInicio;

        private readonly DateTime DataFinal;

        private BlocoKServico ServicoBlocoK;

        /// <summary>
        /// Stores the company, branch and period and builds the service once with the same values;
        /// the optional inventory date is passed only to the service, which every method below
        /// queries for its rows.
        /// </summary>
        public BlocoK(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal, DateTime? _dataInventario)
        {
            this.CodigoEmpresa = codigoEmpresa;
            this.CodigoFilial = codigoFilial;
            this.DataInicio = dataInicio;
            this.DataFinal = dataFinal;

            this.ServicoBlocoK = new BlocoKServico(this.CodigoEmpresa,
                                                    this.CodigoFilial,
                                                    this.DataInicio,
                                                    this.DataFinal, _dataInventario);
        }

        #region [ REGISTROS ]

        public string ObterBlocoK280(bool utilizaCodigoIdentificacao)
        {
            StringBuilder sb = new StringBuilder();

            // One K280 line per service row, with fields in a fixed order: register name,
            // inventory date as ddMMyyyy (no separators), product code, positive correction,
            // negative correction, stock type and owner code.
            this.ServicoBlocoK.ObterBlocoK280().ToList().ForEach(x =>
            {
                sb.Append("|");
                sb.Append("K280"); //NOME DO REGISTRO
                sb.Append("|");
                sb.Append(x.DataEstoque.ToString("ddMMyyyy")); //DATA DO INVENTÁRIO
                sb.Append("|");
                // With the flag set, the item's identification code string is written; otherwise
                // the numeric material code is converted to text.
                sb.Append(utilizaCodigoIdentificacao ? x.CodigoIdentificacao : x.CodigoMaterial.ToString()); //CÓDIGO DO PRODUTO
                sb.Append("|");
                // Rounded to three decimals and then made non-negative, so -2.34567 becomes 2.346;
                // the direction of the correction is carried by which of the two fields holds the
                // value.
                sb.Append(Math.Abs(Math.Round(x.QuantidadeCorrecaoPositiva, 3))); //QUANTIDADE DE CORREÇÃO POSITIVA
                sb.Append("|");
                sb.Append(Math.Abs(Math.Round(x.QuantidadeCorrecaoNegativa, 3))); //QUANTIDADE DE CORREÇÃO NEGATIVA
                sb.Append("|");
                sb.Append(x.TipoEstoque); //TIPO DE ESTOQUE
                sb.Append("|");
                // The owner code is filled only for stock types 1 and 2; for any other type the
                // field is empty, which leaves two adjacent pipes.
                sb.Append((x.TipoEstoque == 1 || x.TipoEstoque == 2) ? x.CodigoProprietario.ToString() : string.Empty); //CÓDIGO DO PROPRIÉTARIO, CASO ITEM NÃO ESTIVER DE PROPRIEDADE DO INFORMANTE (PESSOA DIFERENTE DO EMISSOR DO ARQUIVO DO SPED)
                sb.Append("|");
                // AppendLine after the closing pipe ends the record with Environment.NewLine, so
                // each register sits on its own line.
                sb.AppendLine();

                this.QuantidadeRegistrosK280 += 1;
            });

            return sb.ToString();
        }

        public string ObterBlocoProducaoConjuntaOrdemProducao(bool utilizaCodigoIdentificacao)
        {
            StringBuilder sb = new StringBuilder();

            // All three lists are fetched once, up front. Children are matched to each K290 parent
            // by CodigoEntrada below, so each parent line is followed directly by its own K291
            // lines and then its K292 lines.
            var listaRegistroK290 = this.ServicoBlocoK.ObterBlocoK290();
            var listaRegistroK291 = this.ServicoBlocoK.ObterBlocoK291();
            var listaRegistroK292 = this.ServicoBlocoK.ObterBlocoK292();

            listaRegistroK290.ToList().ForEach(x =>
            {
                #region [ MONTA REGISTRO K290 ]

                sb.Append("|");
                sb.Append(x.NomeRegistro); //NOME DO REGISTRO
                sb.Append("|");
                sb.Append(x.DataEntrada.ToString("ddMMyyyy")); //DATA DE INÍCIO
                sb.Append("|");
                // The end date is written only when the order finished on or before DataFinal and
                // has a real date. DateTime.MinValue, the default for an unset date, or a finish
                // after the period leaves this field empty.
                if (x.DataFinalizacao <= DataFinal && !x.DataFinalizacao.Equals(DateTime.MinValue))
                {
                    sb.Append(x.DataFinalizacao.ToString("ddMMyyyy")); //DATA FINAL
                }
                sb.Append("|");
                sb.Append(x.CodigoEntrada); //CÓDIGO DA ORDEM DE PRODUÇÃO
                sb.Append("|");
                sb.AppendLine();

                #endregion [ MONTA REGISTRO K290 ]

                #region [ MONTA REGISTRO K291 ]

                // The full K291 list is filtered again for each parent, so a child whose
                // CodigoEntrada matches no K290 row is never written; with 2 parents and 10
                // children, this makes 20 comparisons.
                listaRegistroK291.Where(y => y.CodigoEntrada == x.CodigoEntrada).ToList().ForEach(y =>
                {
                    sb.Append("|");
                    sb.Append(y.NomeRegistro); //NOME DO REGISTRO
                    sb.Append("|");
                    // Uses the same choice between identification code and material code as K280.
                    sb.Append(utilizaCodigoIdentificacao ? y.CodigoIdentificacao : y.CodigoMaterial.ToString());
                    sb.Append("|");
                    // Rounded to three decimals but, unlike the K280 quantities, the sign is kept.
                    sb.Append(Math.Round(y.QuantidadeProduzida, 3)); //QUANTIDADE PRODUZIDA
                    sb.Append("|");
                    sb.AppendLine();

                    this.QuantidadeRegistrosK291 += 1;
                });

                #endregion [ MONTA REGISTRO K291 ]

                #region [ MONTA REGISTRO K292 ]

                listaRegistroK292.Where(y => y.CodigoEntrada == x.CodigoEntrada).ToList().ForEach(y =>
                {
                    sb.Append("|");
                    sb.Append(y.NomeRegistro); //NOME DO REGISTRO
                    sb.Append("|");
                    sb.Append(utilizaCodigoIdentificacao ? y.CodigoIdentificacao : y.CodigoItem.ToString());
                    sb.Append("|");
                    sb.Append(Math.Round(y.QuantidadeApontada, 3)); //QUANTIDADE APONTADA
                    sb.Append("|");
                    sb.AppendLine();

                    this.QuantidadeRegistrosK292 += 1;
                });

                #endregion [ MONTA REGISTRO K292 ]

                // The parent counter is incremented after its children are written, once per K290
                // row no matter how many children matched.
                this.QuantidadeRegistrosK290 += 1;
            });

            return sb.ToString();
        }

        /// <summary>
        /// Unlike the K290 method, this one takes no code flag and writes CodigoItem as it is. It
        /// also asks the service for K301 and K302 rows for each parent, making one call of each
        /// kind per K300 row.
        /// </summary>
        public string ProducaoConjuntaIndustrializacaoEfetuadaPorTerceiros()
        {
            StringBuilder sb = new StringBuilder();

            ServicoBlocoK.ObterBlocoK300().ToList().ForEach(x =>
            {
                #region [ MONTA REGISTRO K300 ]

                // The K300 line carries only the register name and the start date as ddMMyyyy.
                sb.Append("|");
                sb.Append(x.NomeRegistro); //NOME DO REGISTRO
                sb.Append("|");
                sb.Append(x.DataEntrada.ToString("ddMMyyyy")); //DATA DO INÍCIO
                sb.Append("|");
                sb.AppendLine();

                #endregion [ MONTA REGISTRO K300 ]

                #region [ MONTA REGISTRO K301 ]

                // The service does the filtering by the parent's CodigoEntrada, so exactly the
                // rows it returns for that entry are written under this K300 line.
                this.ServicoBlocoK.ObterBlocoK301(x.CodigoEntrada).ToList().ForEach(y =>
                {
                    sb.Append("|");
                    sb.Append(y.NomeRegistro); //NOME DO REGISTRO
                    sb.Append("|");
                    sb.Append(y.CodigoItem);
                    sb.Append("|");
                    sb.Append(Math.Round(y.QuantidadeProduzida, 3)); //QUANTIDADE PRODUZIDA
                    sb.Append("|");
                    sb.AppendLine();

                    this.QuantidadeRegistrosK301 += 1;
                });

                #endregion [ MONTA REGISTRO K301 ]

                #region [ MONTA REGISTRO K302 ]

                this.ServicoBlocoK.ObterBlocoK302(x.CodigoEntrada).ToList().ForEach(y =>
                {
                    sb.Append("|");
                    sb.Append(y.NomeRegistro); //NOME DO REGISTRO
                    sb.Append("|");
                    sb.Append(y.CodigoItem); //CÓDIGO DO ITEM
                    sb.Append("|");
                    sb.Append(Math.Round(y.QuantidadeApontada, 3)); //QUANTIDADE APONTADA
                    sb.Append("|");
                    sb.AppendLine();

                    this.QuantidadeRegistrosK302 += 1;
                });

                #endregion [ MONTA REGISTRO K302 ]

                this.QuantidadeRegistrosK300 += 1;
            });

            return sb.ToString();
        }

        #endregion [ REGISTROS ]
    }
}
