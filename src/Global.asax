<%@ Application Inherits="ForBrothers.Global" %>
