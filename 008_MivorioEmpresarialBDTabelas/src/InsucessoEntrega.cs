/*
 * Maps TBL_INSUCESSO_ENTREGA to a linq2db entity that records failed deliveries for a lancamento.
 * The skip flags split the columns by stage: an insert writes the lancamento, sequence, file,
 * dates, origin and motive. The emission date, XML images, protocol and return status are left out
 * of the INSERT and reach the row only through updates. The origin column is stored as text but
 * held in memory as an EOrigemInsucessoEntrega value.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using static Mivorio.Empresarial.BD.Enumeradores.UtilitarioEnum;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_INSUCESSO_ENTREGA")]
    public class InsucessoEntrega : TabelaBase
    {
        /// <summary>
        /// CD_ID is omitted from inserts so the database assigns it, and it is the key for updates
        /// and deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        
        /// <summary>
        /// The sequence is written on insert and excluded from every UPDATE, so saving changes to
        /// the entity never alters it.
        /// </summary>
        [Column(Name = "NR_SEQUENCIAL", SkipOnUpdate = true)]
        public int SequenciaPorLancamento { get; set; }
        
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        
        [Column(Name = "CD_ARQUIVO")]
        public int? CodigoArquivo { get; set; }
        
        /// <summary>
        /// Like the sequence, the registration date is fixed at insert, whereas DataAtualizacao is
        /// rewritten on each update.
        /// </summary>
        [Column(Name = "DT_CADASTRO", SkipOnUpdate = true)]
        public DateTime DataCadastro { get; set; }
        
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        
        [Column(Name = "DT_EMISSAO", SkipOnInsert = true)]
        public DateTime? DataHoraEmissao { get; set; }

        /// <summary>
        /// Setting Origem converts the column text to EOrigemInsucessoEntrega through
        /// ObterEnumeradorDescricao, and reading it converts back through ObterDescricao. Only the
        /// enum value is kept between those two calls.
        /// </summary>
        [Column(Name = "DS_ORIGEM")]
        public string Origem
        {
            get => _origemEnum.ObterDescricao();
            set => _origemEnum = value.ObterEnumeradorDescricao<EOrigemInsucessoEntrega>();
        }

        [Column(Name = "IM_XML_ENVIO", SkipOnInsert = true)]
        public byte[] ImagemXmlEnvio { get; set; }

        [Column(Name = "IM_XML_RETORNO_ENVIO", SkipOnInsert = true)]
        public byte[] ImagemXmlRetornoEnvio { get; set; }

        [Column(Name = "IM_XML_CANCELAMENTO", SkipOnInsert = true)]
        public byte[] ImagemXmlCancelamento { get; set; }

        [Column(Name = "IM_XML_RETORNO_CANCELAMENTO", SkipOnInsert = true)]
        public byte[] ImagemXmlRetornoCancelamento { get; set; }

        [Column(Name = "NR_PROTOCOLO", SkipOnInsert = true)]
        public string NumeroProtocolo { get; set; }

        [Column(Name = "NR_STATUS", SkipOnInsert = true)]
        public int? NumeroStatusRetorno { get; set; }

        [Column(Name = "DS_STATUS", SkipOnInsert = true)]
        public string MotivoStatusRetorno { get; set; }
        
        /// <summary>
        /// linq2db maps this column directly to the EMotivoInsucessoEntrega enum, while DS_MOTIVO
        /// keeps a separate free-text description.
        /// </summary>
        [Column(Name = "NR_MOTIVO")]
        public EMotivoInsucessoEntrega NumeroMotivo { get; set; }
        
        [Column(Name = "DS_MOTIVO")]
        public string DescricaoMotivo { get; set; }
        
        /// <summary>
        /// Backing value for Origem. Until Origem is assigned, it holds the enum's default value,
        /// which the getter then describes.
        /// </summary>
        private EOrigemInsucessoEntrega _origemEnum;
    }
}
