/*
 * Maps the MDF-e settings row for a company and branch: environment, schema version, cargo
 * insurance data, and the emitter, transporter, emission-form, road-modal and cargo type codes.
 * Every type and mode is kept as a plain int rather than an enum. As a result, the mapping itself
 * doesn't limit their values. CodigoConfiguracao is not marked as a primary key, so no column here
 * is a key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name ="TBL_MDFE_CONFIGURACOES")]
    public class ConfiguracoesMDFe
    {
        [Column(Name ="CD_CONFIGURACAO")]
        public int CodigoConfiguracao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "NR_AMBIENTE")]
        public int NumeroAmbiente { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// CD_USUARIO and CD_USUARIOAT are separate columns, so the user who created the row and
        /// the user who last changed it are kept apart.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAT { get; set; }

        [Column(Name = "DS_VERSAO_SCHEMA")]
        public string VersaoSchema { get; set; }

        /// <summary>
        /// An int code with no enum behind it, so it can hold any integer value.
        /// </summary>
        [Column(Name = "NR_RESPONSAVEL_SEGURO_DA_CARGA")]
        public int ResponsavelSerguroCarga { get; set; }

        /// <summary>
        /// A string, so leading zeros in a CPF or CNPJ are kept, which an int would drop.
        /// </summary>
        [Column(Name ="NR_CPFCNPJ_RESPONSAVEL")]
        public string CpfCnpjResponsavel { get; set; }

        [Column(Name = "DS_NOME_SEGURADORA")]
        public string NomeSeguradora { get; set; }
        
        [Column(Name = "NR_CNPJ_SEGURADORA")]
        public string CnpjSeguradora { get; set; }

        [Column(Name = "NR_APOLICE")]
        public string Apolice { get; set; }

        [Column(Name ="NR_AVERBACAO")]
        public string Averbacao { get; set; }

        [Column(Name ="NR_TIPO_EMITENTE")]
        public int TipoEmitente { get; set; }

        [Column(Name ="NR_TIPO_TRANSPORTADOR_MDFE")]
        public int TipoTransportadorMdfe { get; set; }

        [Column(Name ="NR_FORMA_EMISSAO_MDFE")]
        public int FormaEmissaoMdfe { get; set; }

        [Column(Name = "NR_TIPO_MODAL_RODOVIARIO")]
        public int TipoModalRodoviario { get; set; }

        [Column(Name = "NR_TIPO_CARGA")]
        public int TipoCarga { get; set; }

        [Column(Name ="DS_PRODUTO")]
        public string Produto { get; set; }
    }
}
