/*
 * Reads the header line of a purchase-order import file and turns it into a purchase order.
 * GerarSegmentoC parses a semicolon-separated line into codes, dates and amounts, throwing for the
 * fields a header cannot do without, and ConverterParaCabecalhoOrdemDeCompra copies those values
 * onto a new OrdemCompra together with the importing user, the supplier's code and the current
 * time.
 */
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Globalization;
using System.Linq;

namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos
{
    public class SegmentoC
    {
        /// <summary>
        /// Exactly this many parts are required; part 0 is not read, and parts 1 to 30 map to the
        /// properties in the order of the initializer below.
        /// </summary>
        private const int _colunasEsperadas = 31;

        public decimal AliquotaIcmsFreteap { get; private set; }
        /// <summary>
        /// GerarSegmentoC throws when this part is not numeric, so a parsed segment always holds a
        /// value here.
        /// </summary>
        public int? CodigoCarteira { get; private set; }
        public int? CodigoContaContabil { get; private set; }
        public int? CodigoDepartamento { get; private set; }
        /// <summary>
        /// Company and branch come from the line itself, not from the import settings, and are
        /// copied unchanged onto the order.
        /// </summary>
        public int CodigoEmpresa { get; private set; }
        public int CodigoFilial { get; private set; }
        public int? CodigoFormaPagamento { get; private set; }
        public int CodigoFrete { get; private set; }
        public int? CodigoObra { get; private set; }
        public int? CodigoPrazoEntrega { get; private set; }
        /// <summary>
        /// Kept as a plain number here and cast to EStatusLancamento only when the order is built.
        /// </summary>
        public int CodigoStatus { get; private set; }
        public int? CodigoTransportador { get; private set; }
        /// <summary>
        /// Dates are null when unreadable; only DataEmissao gets a fallback, the current time, when
        /// the order is built.
        /// </summary>
        public DateTime? DataEmissao { get; private set; }
        public DateTime? DataEntregaPrevista { get; private set; }
        public DateTime? DataRecebimento { get; private set; }
        /// <summary>
        /// Blank observation text becomes an empty string, never null.
        /// </summary>
        public string DescricaoObs { get; private set; } = string.Empty;
        public int NumeroItens { get; private set; }
        public decimal ValorBaseIcms { get; private set; }
        public decimal ValorBaseIcmsSubst { get; private set; }
        public decimal ValorBaseIpi { get; private set; }
        public decimal ValorDesconto { get; private set; }
        public decimal ValorFrete { get; private set; }
        public decimal ValorFreteap { get; private set; }
        public decimal ValorFunrural { get; private set; }
        public decimal ValorIcms { get; private set; }
        public decimal ValorIcmsSubst { get; private set; }
        public decimal ValorIpi { get; private set; }
        public decimal ValorMateriais { get; private set; }
        public decimal ValorOutras { get; private set; }
        public decimal ValorTotal { get; private set; }

        /// <summary>
        /// Six parts are required and throw FormatException with the offending text: CodigoFilial,
        /// CodigoEmpresa, CodigoStatus, CodigoCarteira, CodigoFrete and ValorTotal. Other codes
        /// become null when not numeric, other amounts and the item count become 0, and the three
        /// dates become null when the current culture cannot read them, so an empty date part
        /// leaves DataRecebimento null.
        /// </summary>
        public static SegmentoC GerarSegmentoC(string linha)
        {
            if (string.IsNullOrWhiteSpace(linha))
                throw new ArgumentException("Linha não pode ser vazia ou conter apenas espaços em branco.");

            var partes = linha.Split(';');
            // A line with extra separators, such as a ';' inside the observation text, changes the
            // part count and is rejected here with the whole line in the message.
            if (partes.Length != _colunasEsperadas)
                throw new InvalidOperationException($"Segmento C inválido: esperadas {_colunasEsperadas} colunas, mas foram encontradas {partes.Length}. Linha: \"{linha}\"");

            // Decimals use the invariant culture with a comma read as the decimal point, so
            // "1234.50" and "1234,50" both read as 1234.50, while dates use the current culture.
            // Thousands separators are not read, so "1,234.50" is not a number.
            return new SegmentoC
            {

                CodigoFilial = int.TryParse(partes[1], out var cf) ? cf : throw new FormatException("Código da filial inválido: " + partes[1]),
                CodigoEmpresa = int.TryParse(partes[2], out var ce) ? ce : throw new FormatException("Código da empresa inválido: " + partes[2]),
                CodigoStatus = int.TryParse(partes[3], out var cs) ? cs : throw new FormatException("Código de status inválido: " + partes[3]),
                CodigoFormaPagamento = int.TryParse(partes[4], out var cfp) ? cfp : null,
                CodigoCarteira = int.TryParse(partes[5], out var cca) ? cca : throw new FormatException("Código de carteira inválido: " + partes[5]),
                CodigoFrete = int.TryParse(partes[6], out var cf2) ? cf2 : throw new FormatException("Código de frete inválido: " + partes[6]),
                CodigoPrazoEntrega = int.TryParse(partes[7], out var cpe) ? cpe : null,
                CodigoTransportador = int.TryParse(partes[8], out var ctr) ? ctr : null,
                DescricaoObs = string.IsNullOrWhiteSpace(partes[9]) ? string.Empty : partes[9].Trim(),
                ValorFrete = decimal.TryParse(partes[10].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vf) ? vf : 0m,
                DataRecebimento = DateTime.TryParse(partes[11], out var dr) ? dr : null,
                DataEmissao = DateTime.TryParse(partes[12], out var de) ? de : null,
                DataEntregaPrevista = DateTime.TryParse(partes[13], out var dep) ? dep : null,
                ValorOutras = decimal.TryParse(partes[14].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vo) ? vo : 0m,
                ValorBaseIcms = decimal.TryParse(partes[15].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vbi) ? vbi : 0m,
                ValorIcms = decimal.TryParse(partes[16].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vi) ? vi : 0m,
                ValorIcmsSubst = decimal.TryParse(partes[17].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vis) ? vis : 0m,
                ValorIpi = decimal.TryParse(partes[18].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vip) ? vip : 0m,
                ValorMateriais = decimal.TryParse(partes[19].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vm) ? vm : 0m,
                ValorBaseIpi = decimal.TryParse(partes[20].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vbipi) ? vbipi : 0m,
                NumeroItens = int.TryParse(partes[21], out var ni) ? ni : 0,
                ValorTotal = decimal.TryParse(partes[22].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vt) ? vt : throw new FormatException("Valor total inválido: " + partes[22]),
                ValorFreteap = decimal.TryParse(partes[23].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vfa) ? vfa : 0m,
                AliquotaIcmsFreteap = decimal.TryParse(partes[24].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var aifa) ? aifa : 0m,
                ValorBaseIcmsSubst = decimal.TryParse(partes[25].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vbis) ? vbis : 0m,
                CodigoObra = int.TryParse(partes[26], out var cob) ? cob : null,
                ValorDesconto = decimal.TryParse(partes[27].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vdesc) ? vdesc : 0m,
                CodigoContaContabil = int.TryParse(partes[28], out var ccon) ? ccon : null,
                CodigoDepartamento = int.TryParse(partes[29], out var codep) ? codep : null,
                ValorFunrural = decimal.TryParse(partes[30].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vfunr) ? vfunr : 0m
            };
        }

        /// <summary>
        /// Builds an unsaved order from the parsed header; the fornecedor contributes only its
        /// Codigo, which becomes CodigoEntidade.
        /// </summary>
        public OrdemCompra ConverterParaCabecalhoOrdemDeCompra(
                                                               ImportarArquivoOrdemCompraDto dto,
                                                               BancoContexto contexto,
                                                               Entidade fornecedor)
        {
            // One reading of the clock is shared by DataCadastro, DataAtualizacao, DataAutorizacao
            // and the DataEmissao fallback, so all these stamps are equal.
            var dataAgora = DateTime.Now; //não tirar esta linha !!

            // First throws when no user has the given code, so an unknown dto.CodigoUsuario stops
            // the conversion; only NomeUsuario is projected, and it fills both the buyer and the
            // requester descriptions.
            var results = contexto.BuscarTodosRegistros<Usuario>(x => x.Codigo == dto.CodigoUsuario)
                                                              .Select(x => new Usuario { NomeUsuario = x.NomeUsuario })
                                                              .First();


            // The importing user is recorded as creator, updater and authorizer. Casting an int to
            // an enum keeps the number as it is, so a status of 99 is stored even when no member
            // has that value.
            var ordemDeCompra = new OrdemCompra
            {
                CodigoUsuarioAutorizou = dto.CodigoUsuario,
                CodigoFilial = CodigoFilial,
                CodigoEmpresa = CodigoEmpresa,
                CodigoEntidade = fornecedor.Codigo,
                CodigoStatus = (EStatusLancamento)CodigoStatus,
                CodigoFormaPagamento = CodigoFormaPagamento,
                CodigoCarteira = CodigoCarteira,
                CodigoFrete = CodigoFrete,
                CodigoUsuario = dto.CodigoUsuario,
                CodigoUsuarioAtualizou = dto.CodigoUsuario,
                DescricaoComprador = results.NomeUsuario,
                DescricaoSolicitante = results.NomeUsuario,
                CodigoPrazoEntrega = CodigoPrazoEntrega,
                CodigoTransportador = CodigoTransportador,
                CodigoObra = CodigoObra,
                CodigoContaContabil = CodigoContaContabil,
                CodigoDepartamento = CodigoDepartamento,
                DescricaoObs = DescricaoObs,
                DataCadastro = dataAgora,
                DataAtualizacao = dataAgora,
                DataEmissao = DataEmissao ?? dataAgora,
                DataAutorizacao = dataAgora,
            };

            // Amounts, totals and the remaining dates are copied unchanged from the parsed line;
            // ValorTotal is stored as the file gives it, not recomputed from its parts, and unlike
            // DataEmissao a missing DataEntregaPrevista or DataRecebimento stays null.
            ordemDeCompra.DataEntregaPrevista = DataEntregaPrevista;
            ordemDeCompra.ValorFrete = ValorFrete;
            ordemDeCompra.ValorOutras = ValorOutras;
            ordemDeCompra.ValorBaseIcms = ValorBaseIcms;
            ordemDeCompra.ValorIcms = ValorIcms;
            ordemDeCompra.ValorIcmsSubst = ValorIcmsSubst;
            ordemDeCompra.ValorIpi = ValorIpi;
            ordemDeCompra.ValorMateriais = ValorMateriais;
            ordemDeCompra.ValorBaseIpi = ValorBaseIpi;
            ordemDeCompra.NumeroItens = NumeroItens;
            ordemDeCompra.ValorBaseIcms = ValorBaseIcms;
            ordemDeCompra.ValorTotal = ValorTotal;
            ordemDeCompra.ValorFreteap = ValorFreteap;
            ordemDeCompra.AliquotaIcmsFreteap = AliquotaIcmsFreteap;
            ordemDeCompra.ValorBaseIcmsSubst = ValorBaseIcmsSubst;
            ordemDeCompra.CodigoObra = CodigoObra;
            ordemDeCompra.ValorDesconto = ValorDesconto;
            ordemDeCompra.DataRecebimento = DataRecebimento;
            ordemDeCompra.CodigoContaContabil = CodigoContaContabil;
            ordemDeCompra.CodigoDepartamento = CodigoDepartamento;
            ordemDeCompra.ValorFunrural = ValorFunrural;

            return ordemDeCompra;
        }
    }
}
