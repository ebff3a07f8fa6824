<%@ Control Language="C#" Inherits="UserControl_Footer" %>
<div class="footer">POS Back Office</div>
