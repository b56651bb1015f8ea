/*
 * A plain settings object with a company code, a branch code, a start and end date, and eight
 * boolean flags. Nothing here checks the values, including whether DataInicio precedes DataFinal.
 */
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin
{
    public class ParametrosExportacao
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public bool ComercializacaoNacional { get; set; }
        public bool ComercializacaoInternacional { get; set; }
        public bool Producao { get; set; }
        public bool Transformacao { get; set; }
        public bool Consumo { get; set; }
        public bool Fabricacao { get; set; }
        public bool Transporte { get; set; }
        public bool Armazenamento { get; set; }
    }
}
