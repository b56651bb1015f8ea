/*
 * Maps one row of TBL_NFE_MANIFESTO_DESTINATARIO through LINQ to SQL attributes, keyed by CD_ID.
 * It holds an NF-e key, event code and description, the MDe protocol, environment and return
 * status, and the stored XML, with audit users and dates; the class has no behavior of its own.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais.Manifesto
{
    /// <summary>
    /// The brackets in the name are SQL Server identifier quotes and are sent as written.
    /// </summary>
    [Table(Name = "[TBL_NFE_MANIFESTO_DESTINATARIO]")]
    public class NfeManifestoDestinatario
    {
        #region atributos de classe
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        [Column(Name = "DT_MANIFESTO")]
        public DateTime DataManifesto { get; set; }

        /// <summary>
        /// The time is kept in its own nullable column apart from DataManifesto, so a row can have
        /// a date and no time.
        /// </summary>
        [Column(Name = "HR_MANIFESTO")]
        public DateTime? HoraManifesto { get; set; }

        [Column(Name = "DS_JUSTIFICATIVA")]
        public string DescricaoJustificativa { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNfe { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int? CodigoEntidade { get; set; }

        [Column(Name = "CD_ENTRADA")]
        public int? CodigoEntrada { get; set; }

        [Column(Name = "CD_EVENTO")]
        public int CodigoEvento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_NOTA")]
        public int? CodigoNota { get; set; }

        [Column(Name = "CD_STATUS_RETORNO_MDE")]
        public int? StatusRetornoMde { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_VERSAO_MDE")]
        public string DescricaoVersaoMde { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_PROTOCOLO_MDE")]
        public DateTime DataProtocoloMde { get; set; }

        /// <summary>
        /// Raw bytes of the IM_XML column; loading an entity reads the whole content into memory.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] ImXml { get; set; }

        [Column(Name = "NR_AMBIENTE_MDE")]
        public int NumeroAmbienteMde { get; set; }

        [Column(Name = "NR_PROTOCOLO_MDE")]
        public string NumeroProtocoMde { get; set; }

        /// <summary>
        /// Plain flag; nothing here filters out rows where it is true, so queries must do that
        /// themselves.
        /// </summary>
        [Column(Name = "X_REGISTRO_EXCLUIDO")]
        public bool RegistroExcluido { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_MDE")]
        public string DescicaoStatusRetornoMde { get; set; }

        [Column(Name = "DS_EVENTO")]
        public string DescricaoEvento { get; set; }

        #endregion atributos de classe
    }
}
