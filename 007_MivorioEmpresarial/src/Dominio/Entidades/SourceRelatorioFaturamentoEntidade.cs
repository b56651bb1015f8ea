/*
 * Maps rows of SRE_ENTIDADES_EVENTOS to SourceRelatorioFaturamentoEntidade for LINQ to SQL reads,
 * one object per row, with values passed through unchanged. No column is marked as primary key, so
 * LINQ to SQL treats the type as read-only: inserts, updates and deletes through a Table of it are
 * rejected. Rows are also not identity-cached, so each query gives new objects even for rows seen
 * before.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades {

    [Table(Name = "SRE_ENTIDADES_EVENTOS")]
    public class SourceRelatorioFaturamentoEntidade {
        [Column(Name = "DS_ENTIDADE")]
        public String dsEntidade { get; set; }

        /// <summary>
        /// cdEvento is an ordinary column here, not a key, so two rows with the same value stay
        /// separate objects.
        /// </summary>
        [Column(Name = "CD_EVENTO")]
        public Int32 cdEvento { get; set; }

        [Column(Name = "DT_EVENTO")]
        public DateTime dtEvento { get; set; }

        /// <summary>
        /// hrInicio and hrFinal are full DateTime values; nothing here checks that hrFinal comes
        /// after hrInicio or that both fall on dtEvento.
        /// </summary>
        [Column(Name = "HR_INICIO")]
        public DateTime hrInicio { get; set; }

        [Column(Name = "HR_FINAL")]
        public DateTime hrFinal { get; set; }

        [Column(Name = "DS_CONTATO")]
        public String dsContato { get; set; }

        [Column(Name = "DS_EMAIL")]
        public String dsEmail { get; set; }

        [Column(Name = "NR_TELEFONE")]
        public String nrTelefone { get; set; }

        [Column(Name = "DS_OBJETIVO")]
        public String dsObjetivo { get; set; }

        [Column(Name = "CD_ORIGEM_EVENTO")]
        public Int32 cdOrigemEvento { get; set; }

        [Column(Name = "CD_STATUS_EVENTO")]
        public Int32 cdStatusEvento { get; set; }

        [Column(Name = "CD_TIPO_EVENTO")]
        public Int32 cdTipoEvento { get; set; }

        [Column(Name = "DS_ATIVIDADES")]
        public String dsAtividades { get; set; }

        [Column(Name = "NR_DDD")]
        public String nrDdd { get; set; }

        [Column(Name = "DS_STATUS_EVENTOS")]
        public String dsStatusEventos { get; set; }

        [Column(Name = "DS_TIPO_EVENTOS")]
        public String dsTipoEventos { get; set; }

        [Column(Name = "DS_LOGIN")]
        public String dsLogin { get; set; }

        [Column(Name = "DS_DEPARTAMENTO")]
        public String dsDepartamento { get; set; }

        [Column(Name = "DS_ORIGEM_EVENTOS")]
        public String dsOrigemEventos { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 cdEntidade { get; set; }

        [Column(Name = "CD_REGIAO")]
        public Int32? cdRegiao { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public Int32? cdCarteira { get; set; }

        /// <summary>
        /// Non-nullable Int32, so a NULL in this column throws when the row is loaded, unlike the
        /// Int32? codes around it.
        /// </summary>
        [Column(Name = "NR_MELHOR_DIA_DA_VIRADA")]
        public Int32 nrMelhorDiaDaVirada { get; set; }

        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public Int32? cdVendedorIndicador { get; set; }

        /// <summary>
        /// xCliente and xAtivo are non-nullable Boolean, so a NULL in either column fails the load
        /// of that row.
        /// </summary>
        [Column(Name = "X_CLIENTE")]
        public Boolean xCliente { get; set; }

        [Column(Name = "X_ATIVO")]
        public Boolean xAtivo { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public Int32? cdVendedor { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public Int32? cdTransportador { get; set; }

        [Column(Name = "NR_CPFCNPJ")]
        public String nrCpfcnpj { get; set; }

        [Column(Name = "CD_CIDADE")]
        public Int32 cdCidade { get; set; }

        [Column(Name = "CD_ESTADO")]
        public Int32 cdEstado { get; set; }

        [Column(Name = "CD_TIPO")]
        public Int32? cdTipo { get; set; }

        [Column(Name = "CD_CLASSIFICACAO")]
        public Int32? cdClassificacao { get; set; }

        [Column(Name = "CD_GRUPO")]
        public Int32? cdGrupo { get; set; }

        [Column(Name = "DS_FILIAL_ENTIDADE")]
        public String dsFilialEntidade { get; set; }
    }
}
