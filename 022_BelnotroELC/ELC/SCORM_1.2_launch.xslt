<?xml version="1.0" encoding="utf-8"?>
<!-- Makes scormlaunch.html, the SCO the LMS starts: it opens the LMS session through
     scormdriver.js and shows the published course (index.html), in a window of the course size
     when usewindow is true, else in a frame. Closing the course or the page ends the session. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/lms">
    <html>
      <head>
        <title><xsl:value-of select="@title" /></title>
        <script type="text/javascript" src="scormdriver.js"><xsl:text> </xsl:text></script>
        <script type="text/javascript">
          var useWindow = <xsl:value-of select="@usewindow = 'true'" />;
          var width = <xsl:value-of select="number(@width)" />;
          var height = <xsl:value-of select="number(@height)" />;
          var courseWindow = null;
          function startCourse() {
            ScormInitialize();
            if (useWindow) {
              courseWindow = window.open("index.html", "course", "width=" + width + ",height=" + height + ",resizable=yes");
              var timer = window.setInterval(function () {
                if (courseWindow == null || courseWindow.closed) {
                  window.clearInterval(timer);
                  ScormFinish();
                }
              }, 1000);
            } else {
              var frame = document.getElementById("course");
              frame.width = width;
              frame.height = height;
              frame.src = "index.html";
            }
          }
        </script>
      </head>
      <body onload="startCourse()" onunload="ScormFinish()">
        <iframe id="course" frameborder="0" src="about:blank"><xsl:text> </xsl:text></iframe>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
