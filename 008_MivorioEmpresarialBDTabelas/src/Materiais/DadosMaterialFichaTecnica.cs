/*
 * Holds one material line of a ficha técnica as plain data with no LinqToDB attributes: link
 * fields, the material's identity and name, quantity, unit and total values, and optional lot,
 * storehouse and unit codes.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    public class DadosMaterialFichaTecnica
    {
        /// <summary>
        /// Referencia a NumeroMaterial
        /// </summary>
        public int MaterialVinculado { get; set; }
        public int ItemVinculado { get; set; }
        /// <summary>
        /// Referencia a MaterialVinculado
        /// </summary>
        public int NumeroMaterial { get; set; }
        public int CodigoMaterial { get; set; }
        public string NomeMaterial { get; set; }
        public decimal QuantidadeMaterial { get; set; }
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// ValorTotal is set like any other property; nothing in this class derives it from
        /// QuantidadeMaterial and ValorUnitario.
        /// </summary>
        public decimal ValorTotal { get; set; }
        /// <summary>
        /// These three codes are nullable, so a line without a lot, storehouse or unit holds null
        /// rather than 0.
        /// </summary>
        public int? CodigoLote { get; set; }
        public int? CodigoAlmoxarifado { get; set; }
        public int? CodigoUnidade { get; set; }
        public string NomeUnidade { get; set; }
    }
}
