/*
 * Maps the operations table TBL_CEREAIS_OPERACOES, keyed by CD_OPERACAO. The class is partial and
 * inherits from MonsantoBase, so other parts can add members to the same type. Each operation
 * links to CME and accounting-table codes. It holds optional document types for general, entry and
 * exit use, along with a default invoice series, portfolio and payment method. Flags state whether
 * a crop or report info is required and whether the unit value may be changed.
 */
using Mivorio.Empresarial.Entities.Cereais.Abstratas;
using Mivorio.Empresarial.Entities.Cereais.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    [Table(Name = "[TBL_CEREAIS_OPERACOES]")]
    public partial class Operacao : MonsantoBase, IEntidadeBase
    {
        [Column(Name = "CD_OPERACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "DS_OPERACAO")]
        public string Descricao { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int CodigoTabelaContabil { get; set; }

        /// <summary>
        /// This and the next five codes are nullable, so null means that link is not set for the
        /// operation.
        /// </summary>
        [Column(Name = "CD_TIPO_DOCUMENTO")]
        public int? CodigoTipoDocumento { get; set; }

        [Column(Name = "CD_TIPO_DOCUMENTO_ENTRADA")]
        public int? CodigoTipoDocumentoEntrada { get; set; }

        [Column(Name = "CD_TIPO_DOCUMENTO_SAIDA")]
        public int? CodigoTipoDocumentoSaida { get; set; }

        [Column(Name = "CD_SERIE_PADRAO_NF")]
        public int? CodigoSeriePadraoNf { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }

        [Column(Name = "X_OBRIGA_SAFRA")]
        public bool ObrigaSafra { get; set; }

        /// <summary>
        /// An enum stored in a numeric column; LINQ to SQL reads and writes it as the enum's
        /// underlying integer.
        /// </summary>
        [Column(Name = "NR_SUGESTAO_VALOR")]
        public SugestaoValor SugestaoValor { get; set; }

        [Column(Name = "X_OBRIGA_INFO_REPORTE")]
        public bool ObrigaInfoReporte { get; set; }

        [Column(Name = "X_PERMITE_ALTERAR_VALOR_UNITARIO")]
        public bool BoolPermiteAlterarValorUnitario { get; set; }
    }
}
