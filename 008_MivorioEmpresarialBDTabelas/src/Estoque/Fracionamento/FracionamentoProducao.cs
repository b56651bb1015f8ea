/*
 * Maps the TBL_FRACIONAMENTO_PRODUCAO header row for a fractioning or production entry. The entry
 * and exit item tables hold a CD_FRACIONAMENTO column that takes this header's key. The header
 * itself carries company, branch, status, dates and edit-lock fields.
 */
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Fracionamento
{
    [Table(Name = "TBL_FRACIONAMENTO_PRODUCAO")]
    public class FracionamentoProducao : TabelaBase
    {
        [Column(Name = "X_DESMONTAGEM_MATERIAL")]
        public bool BoolDesmontagemMaterial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Identity key generated by the database; item rows copy this value into their own
        /// CD_FRACIONAMENTO, so it has to be known before those rows are saved.
        /// </summary>
        [Column(Name = "CD_FRACIONAMENTO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoFracionamento { get; set; }

        [Column(Name = "CD_FUNCIONARIO")]
        public int? CodigoFuncionario { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        /// <summary>
        /// The status is read and written through the EStatusLancamento enum.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento CodigoStatus { get; set; }

        /// <summary>
        /// Nullable, so a row need not name an editing user.
        /// </summary>
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? CodigoUsuarioEditandoRegistro { get; set; }

        [Column(Name = "DT_HORA_LCTO")]
        public DateTime? DataHoraLcto { get; set; }

        /// <summary>
        /// The launch date is required, while DataHoraLcto may be null.
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NumeroRegistroBloqueadoEdicao { get; set; }
    }
}
