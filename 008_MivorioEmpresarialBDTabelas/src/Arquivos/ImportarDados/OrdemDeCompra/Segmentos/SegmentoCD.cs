/*
 * Groups one parsed purchase-order header with its item lines, which start as an empty list.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos
{
    public class SegmentoCD
    {
        public SegmentoC Cabecalho { get; set; }
        public List<SegmentoD> Itens { get; set; } = new List<SegmentoD>();
    }
}
